using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Chooses how Roc reports the change over the period.
    /// </summary>
    public enum RocMode
    {
        /// <summary>
        /// The change is expressed relative to the earlier value.
        /// </summary>
        Percent,
        /// <summary>
        /// The change is expressed as a raw price difference.
        /// </summary>
        Points
    }
    /// <summary>
    /// Defines API for algorithm indicators
    /// </summary>
    public interface IIndicatorUtility
    {
        /// <summary>
        /// Calculate the Linear Regression Line and return the Slope.
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        double LinRegSlope(int barIndex, IDataSeries series, int period);

        /// <summary>
        /// VIDyA calculations
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="r2Scale"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        double VIDYA(int barIndex, IDataSeries series, double r2Scale, int period);

        /// <summary>
        /// VIDyA calculations
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="price"></param>
        /// <param name="previousValue"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        double VIDYA(double baseValue, double price, double previousValue, int period);

        /// <summary>
        /// VIDyA calculations
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="price"></param>
        /// <param name="previousValue"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        double VIDYA(double baseValue, double price, double previousValue, double alpha);

        /// <summary>
        /// Calculate linear regression value
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        double LinReg(int barIndex, IDataSeries series, int period);

        /// <summary>
        /// Calculate linear regression value
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        double LinReq(int barIndex, IDataSeries series, int period, LinearRegressionType type);

        /// <summary>
        /// Calculate the specified series' ROC indicator value
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        double Roc(int barIndex, IDataSeries series, int period, RocMode mode);

        /// <summary>
        /// Calculate the Standard Deviation indicator value
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="maType"></param>
        /// <returns></returns>
        double StdDev(int barIndex, IDataSeries series, int period, MovingAverageType maType = MovingAverageType.Simple);

        /// <summary>
        /// The moving average kind is chosen by the type argument. This overload has no default for
        /// it, unlike StdDev.
        /// </summary>
        double Mov(int barIndex, IDataSeries series, int period, MovingAverageType type);

        /// <summary>
        /// This overload returns a single value for barIndex. It keeps no state between calls.
        /// </summary>
        double Wilders(int barIndex, IDataSeries series, int period);

        /// <summary>
        /// Writes the result into calculatedValues rather than returning it. Earlier results stored
        /// in that series are available to later bars, so callers should call it for increasing
        /// barIndex on the same series.
        /// </summary>
        void Wilders(int barIndex, IDataSeries series, IIndicatorDataSeries calculatedValues, int period);

        /// <summary>
        /// Same output contract as the Wilders overload that fills a series. The caller owns
        /// calculatedValues and must keep it for the series' lifetime.
        /// </summary>
        void WellesWilders(int barIndex, IDataSeries series, IIndicatorDataSeries calculatedValues, int period);

        /// <summary>
        /// The caller passes the previous result in and keeps it between bars. With this overload,
        /// the carried value lives outside any series.
        /// </summary>
        double WellesWilders(int barIndex, IDataSeries series, double previousCalculated, int period);

        /// <summary>
        /// Calculate Bollinger bands for a given series
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="type"></param>
        /// <param name="deviation"></param>
        /// <returns></returns>
        double BBandTop(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation);

        /// <summary>
        /// Calculate Bollinger bands for a given series
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="type"></param>
        /// <param name="deviation"></param>
        /// <returns></returns>
        double BBandBot(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation);

        /// <summary>
        /// Calculate Bollinger bands for a given series
        /// </summary>
        /// <param name="barIndex"></param>
        /// <param name="series"></param>
        /// <param name="period"></param>
        /// <param name="type"></param>
        /// <param name="deviation"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        double BBands(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation, int mode);

        /// <summary>
        /// Expects a series of typical prices rather than a raw price series. Passing close prices
        /// changes the result without any error.
        /// </summary>
        double CCI(int barIndex, IDataSeries typicalPriceSeries, int period);

        /// <summary>
        /// Takes a single source series and a lookback period.
        /// </summary>
        double CMO(int barIndex, IDataSeries series, int period);
    }
}
