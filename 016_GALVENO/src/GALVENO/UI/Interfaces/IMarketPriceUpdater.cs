/*
 * Receives two formatted price strings; IDataFormatter.FillPrice takes an implementation of it.
 */
namespace GALVENO.UI.Interfaces
{
    public interface IMarketPriceUpdater
    {
        void Update(string priceValue, string priceValueNoWrap);
    }
}
