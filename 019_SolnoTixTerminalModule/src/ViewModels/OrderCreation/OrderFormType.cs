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

        Knockout,

        /// <summary>
        /// An existing order or position amended; reported by the analytics, never offered as a type to pick.
        /// </summary>
        Amend
    }
}
