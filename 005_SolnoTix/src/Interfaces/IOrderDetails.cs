namespace SolnoTix.Interfaces
{

    /// <summary>
    /// IOrderDetails Model
    /// </summary>
    public interface IOrderDetails : IBasicOrderDetails, IIdentified
    {
        /// <summary>
        /// is Associated flag
        /// </summary>
        bool IsAssociated { get; }

        /// <summary>
        /// is Trailing flag
        /// </summary>
        bool IsTrailing { get; }

        /// <summary>
        /// OCO order id
        /// </summary>
        int? OcoOrderId { get; }

        /// <summary>
        /// Parent order id
        /// </summary>
        int? ParentOrderId { get; }

        /// <summary>
        /// Flag shows that order is stop order
        /// </summary>
        bool IsStopOrder { get; }

        /// <summary>
        /// Is Oco Order flag
        /// </summary>
        bool IsOcoOrder { get; }

        /// <summary>
        /// Is in OCO flag
        /// </summary>
        bool InOco { get; }

        /// <summary>
        /// Is Guaranteed flag
        /// </summary>
        bool Guaranteed { get; }

        /// <summary>
        /// Applicability name
        /// </summary>
        string ApplicabilityName { get; }
    }
}
