namespace SolnoTix.Interfaces
{
    using System.ComponentModel;
    using IxneDor.Interfaces;

    /// <summary>
    /// IPositionDetails Model
    /// </summary>
    public interface IPositionDetails : IBasicOrderDetails, IIdentified, INotifyPropertyChanged
    {
        /// <summary>
        /// Open trade equity
        /// </summary>
        Money OpenTradeEquity { get; }
    }
}
