/*
 * Holds one point-and-figure column: its run of price boxes, its start date, its direction and the
 * price range. The constructor works out the range from the boxes so the column can be handled
 * through the IDataBar interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo;
using SolnoTix.Algo;
using IxneDor.Collections;

namespace SolnoTix.Charts.Services.Data
{
    public class PointFigureDataBar : IxneDor.Algo.Interfaces.IDataBar
    {
        public DateTime Date { get; set; }

        public Decimal Min { get; set; }

        public Decimal Max { get; set; }

        public Boolean IsUp { get; set; }

        public class Box
        {
            public Decimal Value { get; set; }

            public DateTime Date { get; set; }
        }

        public List<Box> Boxes { get; set; } 

        public PointFigureDataBar()
        {
            
        }

        public PointFigureDataBar(List<Box> boxes, Boolean isUp, decimal secondStep)
        {
            if (boxes.IsEmpty())
                throw new ArgumentException("boxes is empty");
            IsUp = isUp;
            Boxes = boxes;
            Date = boxes[0].Date;
            // A single box has no far end, so secondStep supplies it. An up column with box 10 and
            // secondStep 11 gets Min 10 and Max 11; a down column swaps the two.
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
            else
            {
                // The boxes are taken as ordered along the column, so its two ends give the range:
                // up boxes 10, 11, 12 yield Min 10 and Max 12, and down boxes 12, 11, 10 yield the
                // same range.
                if (IsUp)
                {
                    Min = boxes[0].Value;
                    Max = boxes.Last().Value;
                }
                else
                {
                    Min = boxes.Last().Value;
                    Max = boxes[0].Value;
                }
            }
        }

        public double GetValue(DataSeriesType type)
        {
            return Double.NaN;
        }

        public override string ToString()
        {
            return Boxes.IsEmpty() ? base.ToString() : Date.ToString();
        }
    }
}
