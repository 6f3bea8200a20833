/*
 * Shared chart types: an ordered decimal range with equality, an exporter implementing three
 * exporter interfaces with empty methods, and event arguments naming one affected chart object.
 */
using System;
using IxneDor.Algo.Interfaces;
using IxneDor.Helpers;
using SolnoTix.Algo.Core;
using SolnoTix.Charts.ChartObjects;
using JetBrains.Annotations;

namespace SolnoTix.Charts.Interfaces
{
    #region MinMax

    public struct MinMax
    {
        public static MinMax Empty = new MinMax(decimal.Zero, decimal.Zero);

        public readonly decimal Min;
        public readonly decimal Max;

        /// <summary>
        /// Arguments may arrive in either order; new MinMax(5, 2) yields Min 2 and Max 5, so Min
        /// never exceeds Max.
        /// </summary>
        public MinMax(decimal min, decimal max)
        {
            Max = Math.Max(min, max);
            Min = Math.Min(min, max);
        }

        /// <summary>
        /// Builds the union of two ranges: (1, 3) and (2, 6) give (1, 6). Combining with Empty
        /// pulls the range out to include zero.
        /// </summary>
        public MinMax(MinMax first, MinMax second)
        {
            Min = Math.Min(first.Min, second.Min);
            Max = Math.Max(first.Max, second.Max);
        }

        public double Delta()
        {
            // Computed in double, so the span loses decimal precision; (2, 6) gives 4.0.
            return (double)Max - (double)Min;
        }

        public decimal Average()
        {
            // Each bound is halved before adding, so (2, 6) gives 1 + 3 = 4, converted back to
            // decimal.
            return ((double)Max / 2.0 + (double)Min / 2.0).ToDecimal();
        }

        #region Equality members

        public bool Equals(MinMax other)
        {
            // Compares decimal values exactly, so 1.0 and 1.00 are equal and their hash codes
            // match as well.
            return Min == other.Min && Max == other.Max;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is MinMax && Equals((MinMax)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Min.GetHashCode() * 397) ^ Max.GetHashCode();
            }
        }

        public static bool operator ==(MinMax m1, MinMax m2)
        {
            return m1.Equals(m2);
        }

        public static bool operator !=(MinMax m1, MinMax m2)
        {
            return !m1.Equals(m2);
        }

        #endregion
    }

    #endregion MinMax

    #region EventArgs

    public class NullDataExporter : IPriceDataExporter, IRenkoDataExporter, IPointFiguresExporter
    {
        public void ExportData(IReportDataSource source, int startIndex, int endIndex)
        {
        }

        public void ExportToExcel(IReportDataSource source, int startIndex, int endIndex)
        {
        }
    }

    public class ObjectCollectionEventArgs : EventArgs
    {
        public IChartObject Object { get; private set; }

        public ObjectCollectionEventArgs([NotNull] IChartObject affectedObject)
        {
            // A null object is rejected at construction, so handlers can read Object without a
            // null check.
            if (affectedObject == null)
                throw new ArgumentNullException(nameof(affectedObject));

            Object = affectedObject;
        }
    }

    #endregion
}
