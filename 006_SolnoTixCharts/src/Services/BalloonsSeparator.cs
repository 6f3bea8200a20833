/*
 * Lays out trading balloons on a chart area of Width by Height in columns, so that they do not
 * overlap. The base class holds the area size and a snapshot array of the balloons. It measures
 * each balloon, treating a balloon together with its linked bottom OCO balloon as one block. It
 * also filters and orders the balloons and estimates how much of the area they would cover.
 * BalloonsSeparator.Separate reads those measures and writes new X and Y values into each balloon
 * it places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.Services
{
    public abstract class BalloonsSeparatorBase
    {
        /// <summary>
        /// Padding, in the same units as Width and Height, added to each side measure in the
        /// coverage estimate. Also the minimum column gap once coverage reaches 0.75.
        /// </summary>
        internal const double SeparatorSize = 10;
        protected int Width;
        protected int Height;
        protected BalloonObject[] Balloons;

        protected BalloonsSeparatorBase(int width, int height, IEnumerable<BalloonObject> balloons)
        {
            Width = width;
            Height = height;
            // The balloons are copied into an array once, so later changes to the source sequence
            // are not seen by this instance.
            Balloons = balloons.ToArray();
        }

        /// <summary>
        /// Height of the block that starts at this balloon. When a bottom OCO balloon is linked,
        /// the block runs from this balloon's top to that balloon's bottom, using their current Y
        /// values. For example, Y=100, linked Y=130 and linked Height=20 give 50.
        /// </summary>
        protected double GetBalloonHeight(BalloonObject balloon)
        {
            ConditionalOrderBalloon connectedBalloon = GetBottomOcoBalloon(balloon);
            if (connectedBalloon == null)
            {
                return balloon.Height;
            }
            
            return connectedBalloon.Y - balloon.Y + connectedBalloon.Height;
        }

        /// <summary>
        /// Width of the block: the wider of the balloon and its linked bottom OCO balloon, or the
        /// balloon's own width when there is no link.
        /// </summary>
        protected double GetBalloonWidth(BalloonObject balloon)
        {
            ConditionalOrderBalloon connectedBalloon = GetBottomOcoBalloon(balloon);
            if (connectedBalloon == null)
            {
                return balloon.Width;
            }

            return Math.Max(balloon.Width, connectedBalloon.Width);
        }

        /// <summary>
        /// Balloons to place, with bottom OCO balloons left out because they are measured as part
        /// of their partner's block. The exact-type check lets subclasses of
        /// ConditionalOrderBalloon through on the first clause. Blocks are ordered by width,
        /// narrowest first, then by trigger price, highest first.
        /// </summary>
        protected IEnumerable<BalloonObject> GetBalloons()
        {
            return Balloons.Where(e => e.GetType() != typeof(ConditionalOrderBalloon) || e is ConditionalOrderBalloon conditionalOrderBalloon && !conditionalOrderBalloon.IsBottomOcoOrder)
                .OrderBy(GetBalloonWidth)
                .ThenByDescending(GetBalloonTriggerPrice);
        }

        /// <summary>
        /// Total padded area of all balloons, including bottom OCO ones, divided by the chart area.
        /// For example, two 40x20 balloons give 2*(30*50)/(300*200) = 0.05. A zero Width or Height
        /// gives an infinite or NaN ratio.
        /// </summary>
        protected double GetLabelsCoverageRatio()
        {
            return Balloons.Sum(balloon => (GetBalloonHeight(balloon) + SeparatorSize)*(GetBalloonWidth(balloon) + SeparatorSize))/(Width*Height);
        }

        /// <summary>
        /// Returns the linked balloon only when this is a ConditionalOrderBalloon whose order is
        /// OCO and whose linked balloon exists and is marked as the bottom one. Otherwise it
        /// returns null.
        /// </summary>
        private static ConditionalOrderBalloon GetBottomOcoBalloon(BalloonObject balloon)
        {
            var balloonWithBottomOcoOrder = balloon as ConditionalOrderBalloon;
            if (balloonWithBottomOcoOrder == null || !balloonWithBottomOcoOrder.Order.IsOcoOrder || balloonWithBottomOcoOrder.OcoOrderBalloon == null || !balloonWithBottomOcoOrder.OcoOrderBalloon.IsBottomOcoOrder)
            {
                return null;
            }

            return balloonWithBottomOcoOrder.OcoOrderBalloon;
        }

        /// <summary>
        /// Sort key: balloons that are not price-level balloons sort as a trigger price of zero.
        /// </summary>
        private static decimal GetBalloonTriggerPrice(BalloonObject balloon)
        {
            if (balloon is PriceLevelBalloonObject priceLevelBalloon)
            {
                return priceLevelBalloon.TriggerPrice;
            }

            return decimal.Zero;
        }
    }

    public class BalloonsSeparator : BalloonsSeparatorBase
    {
        public BalloonsSeparator(int width, int height, IEnumerable<BalloonObject> balloons)
            : base(width, height, balloons)
        {
        }

        /// <summary>
        /// Fills columns from the top down. Each block goes below the previous one with a 10-unit
        /// gap. When a block would pass Height, a new column starts to the right of the widest
        /// block placed so far, plus the separation distance.
        /// </summary>
        public void Separate()
        {
            double coverageRatio = GetLabelsCoverageRatio();
            // Sparse charts get wider column gaps. With a ratio of 0.05 the gap is (1/0.05)*10*2 =
            // 400; from 0.75 up it is the fixed 10.
            double separationDistance = coverageRatio < 0.75 ? (1/coverageRatio)*SeparatorSize*2 : SeparatorSize;
            const double verticalMargin = 10;
            double left = verticalMargin;
            double top = verticalMargin;
            // Right edge of the widest block placed so far, which becomes the left edge of the
            // next column. Until a balloon is placed it is the starting left of 10.
            double newLevelTop = left;

            foreach (BalloonObject balloon in GetBalloons())
            {
                double balloonHeight = GetBalloonHeight(balloon);
                // A block taller than Height still gets placed, at top 10 of a new column, because
                // nothing else limits it.
                if (top + balloonHeight > Height)
                {
                    left = newLevelTop;
                    top = verticalMargin;
                }

                balloon.X = left;
                balloon.Y = top;

                // The maximum runs over every column placed so far, so each new column clears all
                // earlier ones.
                newLevelTop = Math.Max(newLevelTop, balloon.X + GetBalloonWidth(balloon) + separationDistance);
                top += balloonHeight + verticalMargin;
            }
        }
    }
}
