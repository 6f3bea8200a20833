/*
 * Holds one date mark's bar index, x coordinate, date, period and major flag, all set in the
 * constructor; IsMajor is false unless passed.
 */
using System;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Layers.Drawing.Dates
{
    public class Mark : IMark
    {
        public int BarIndex { get; }
        /// <summary>
        /// Unlike BarIndex, X and IsMajor, Period and Date can be reassigned after construction.
        /// </summary>
        public PeriodType Period { get; set; }
        public double X { get; }
        public DateTime Date { get; set; }
        public bool IsMajor { get; }

        public Mark(int barIndex, double x, DateTime date, PeriodType period, bool isMajor = false)
        {
            BarIndex = barIndex;
            X        = x;
            Date     = date;
            Period   = period;
            IsMajor  = isMajor;
        }
    }
}
