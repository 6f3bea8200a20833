namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Daily is zero, so January is 1 through December at 12.
    /// </summary>
    public enum OptionFilter
    {
        Daily,
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}
