/*
 * Holds one exported row: its timestamp, then bar, output and trigger values in the order
 * strategies write them.
 */
using System;
using System.Collections.Generic;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public class ReportDataRow
    {
        public DateTime Date { get; set; }
        public IEnumerable<decimal> BarValues { get; set; }
        public IEnumerable<double> OutputValues { get; set; }
        public IEnumerable<bool> TriggerValues { get; set; }
    }
}
