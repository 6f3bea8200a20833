/*
 * Contract for the series analysis helpers that algorithm code calls: crossings, setting and
 * removing signals, highest and lowest values over a period, bars since a condition, and values
 * taken when a condition held. Most members take a series and a bar index, and many also take a
 * period or count. Several come in pairs, one for plain data series and one for trigger series.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Interfaces
{
    public interface IAnalysisToolsUtility
    {
        bool SignalFlag(IDataSeries series1, IDataSeries series2, int index);

        bool SignalFlag(ITriggerDataSeries series1, ITriggerDataSeries series2, int index);

        /// <summary>
        /// Unlike its trigger-series overload, this form returns a double rather than a bool.
        /// </summary>
        double SignalRemove(IDataSeries series1, IDataSeries series2, int index);

        bool SignalRemove(ITriggerDataSeries series1, ITriggerDataSeries series2, int index);

        // Returns HHV 
        double HHV(IDataSeries barSeries, int barIndex, int period);

        // Returns cross of two arrays
        bool Cross(IDataSeries series1, IDataSeries series2, int index);

        // Returns maximum price
        double MaxPrice(IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false);

        // Returns LLV 
        double LLV(IDataSeries barSeries, int barIndex, int period);

        // Returns minimum price
        double MinPrice(IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false);

        // Returns hhvbars
        double hhvbars(IDataSeries barSeries, int barIndex, int period);

        // Returns llvbars 
        double llvbars(IDataSeries barSeries, int barIndex, int period);

        // Ref
        double Ref(IDataSeries barSeries, int barIndex, int period);

        // Ref
        IDataSeries Ref(IDataSeries barSeries, int period);

        /// <summary>
        /// The condition receives an int. ValueWhen, HighestSince and LowestSince also take a
        /// number, which BarsSince does not.
        /// </summary>
        double ValueWhen(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition);

        double BarsSince(IDataSeries barSeries, int barIndex, Func<int, bool> condition);

        double BarsSince(ITriggerDataSeries barSeries, int barIndex);

        /// <summary>
        /// Because this overload's test takes a double, a caller may need to give the lambda's
        /// parameter type to choose between it and the int form.
        /// </summary>
        double BarsSince(IDataSeries barSeries, int barIndex, Func<double, bool> condition);

        double HighestSince(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition);

        double LowestSince(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition);
    }
}
