/*
 * One column of a point-and-figure chart: a run of boxes in a single direction. The column's date
 * comes from its first box, and Min and Max span the boxes. For a one-box column, the other end of
 * the span is supplied by the caller.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Indicators.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Algo;

namespace IxneDor.Data
{
    public class PointFigureDataBar : IDataBar, IDatePoint
    {
        public DateTime Date { get; set; }

        public decimal Min { get; set; }

        public decimal Max { get; set; }

        public bool IsUp { get; set; }

        public List<Box> Boxes { get; set; }

        public class Box
        {
            public decimal Value { get; set; }

            public DateTime Date { get; set; }
        }

        public PointFigureDataBar()
        {
        }

        /// <summary>
        /// Boxes run in the order they were added: in a rising column the first box is the lowest,
        /// in a falling one the highest.
        /// </summary>
        public PointFigureDataBar(List<Box> boxes, bool isUp, decimal secondStep)
        {
            // An empty list is rejected, because the date and the bounds come from the first box.
            if (boxes.IsEmpty()) throw new ArgumentException(@"boxes is empty");

            IsUp = isUp;
            Boxes = boxes;
            Date = boxes[0].Date;

            // A single box gives no span, so secondStep supplies the other end: a rising box at
            // 100 with secondStep 101 gives Min 100 and Max 101, and a falling box at 100 with 99
            // gives Max 100 and Min 99.
            if (boxes.Count == 1)
            {
                if (IsUp)
                {
                    Min = boxes[0].Value;
                    Max = secondStep;
                }
                else
                {
                    Max = boxes[0].Value;
                    Min = secondStep;
                }
            }
            else if (IsUp)
            {
                Min = boxes[0].Value;
                Max = boxes.GetLast().Value;
            }
            else
            {
                Min = boxes.GetLast().Value;
                Max = boxes[0].Value;
            }
        }

        /// <summary>
        /// Always NaN, whatever the series type, so this bar supplies no price series values.
        /// </summary>
        public double GetValue(DataSeriesType type)
        {
            return Double.NaN;
        }

        public override string ToString()
        {
            // Shows the date only when there are boxes, otherwise the default type name.
            return !Boxes.IsEmpty() ? Date.ToString() : base.ToString();
        }
    }
}
