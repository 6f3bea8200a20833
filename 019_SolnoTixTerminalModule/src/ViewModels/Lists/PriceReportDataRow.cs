/*
 * Holds one price-report row, a date with its mid price, taken from a price tick or given
 * directly. Rows compare by value on both fields, and a localization change re-announces Date so
 * bound views redraw it.
 */
using System;
using SolnoTix.Services.DataObjects;
using GALVENO.Services.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public class PriceReportDataRow : LocalizableObject, IEquatable<PriceReportDataRow>
    {
        public DateTime Date { get;  }
        public decimal Mid { get; }

        public PriceReportDataRow(PriceTickDTO tick) : base(null)
        {
            Date = tick.TickDate;
            Mid = tick.Price;
        }

        public PriceReportDataRow(DateTime date, decimal mid) : base(null)
        {
            Date = date;
            Mid = mid;
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            OnPropertyChanged(nameof(Date));
        }

        /// <summary>
        /// Two rows are equal only when both date and mid match; DateTime equality compares ticks
        /// and ignores Kind.
        /// </summary>
        public bool Equals(PriceReportDataRow other)
        {
            if (other == null)
                return false;

            return other.Date == Date && other.Mid == Mid;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PriceReportDataRow);
        }

        /// <summary>
        /// Built from the same two fields that Equals compares, so rows that are equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Date.GetHashCode() * 397 ^ Mid.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Date} {Mid}";
        }
    }
}
