namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Picks which order form and which view model gets built.
    /// </summary>
    public enum OrderFormType
    {
        Market,

        Entry,

        Oco,

        Knockout
    }
}
