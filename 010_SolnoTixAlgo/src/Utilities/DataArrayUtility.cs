/*
 * Substitutes a default for NaN, and Prev reads the value at index + 1 as the previous bar,
 * applying that substitution.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class DataArrayUtility : IDataArrayUtility
    {
        public double IsNaN(double previous, double defaultValue)
        {
            return Double.IsNaN(previous) 
                ? defaultValue
                : previous;
        }

        public double Prev(IDataSeries series, int index, double defaultValue)
        {
            return IsNaN(series[index + 1], defaultValue);
        }
    }
}
