namespace SolnoTix.Services.Enums
{
    /// <summary>
    /// How the server derives an order's trigger level (TriggerLevelCalculationTypeId).
    /// </summary>
    public enum CalculationType
    {
        /// <summary>
        /// The trigger is the knock-out level of the market.
        /// </summary>
        KnockoutLevel = 1
    }
}
