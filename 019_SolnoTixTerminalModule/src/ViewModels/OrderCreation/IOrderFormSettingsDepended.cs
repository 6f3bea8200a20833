namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Interface is implemented by views that need to notify models about order form settings changes.
    /// </summary>
    public interface IOrderFormSettingsDepended
    {
        /// <summary>
        /// Called whenever the user changes the order form settings.
        /// </summary>
        void OnOrderFormSettingsChanged(OrderFormSettings settings);
    }
}
