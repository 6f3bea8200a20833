namespace SolnoTix.Interfaces
{
    /// <summary>
    /// IIfDone Model
    /// </summary>
    public interface IIfDone
    {
        /// <summary>
        /// Represents Stop Attached Order Details
        /// </summary>
        IAttachedOrderDetails Stop { get; }

        /// <summary>
        /// Represents Limit Attached Order Details
        /// </summary>
        IAttachedOrderDetails Limit { get; }
    }
}
