/*
 * Stores a frame as plain values, splitting its GridLength into unit type and number so it can be
 * saved. FrameStateHelper converts whole sequences between IFrame and FrameState in both
 * directions. Both conversions carry Id, Type and height across unchanged and return arrays built
 * eagerly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects
{
    public class FrameState
    {
        private GridUnitType _heightType;

        public Guid Id { get; set; }

        public FrameType Type { get; set; }

        public GridUnitType HeightType
        {
            get
            {
                return _heightType;
            }
            set
            {
                // Auto is rejected, so GetState throws ArgumentException for any frame whose
                // height is Auto; Star and Pixel pass.
                if (value == GridUnitType.Auto)
                {
                    throw new ArgumentException("Value cannot be Auto",  "value");
                }
                
                _heightType = value;
            }
        }

        public double HeightValue { get; set; }

        public FrameState()
        {
            Id = Guid.NewGuid();
            HeightType = GridUnitType.Star;
        }
    }

    public static class FrameStateHelper
    {
        public static IFrame[] ToFrames(this IEnumerable<FrameState> frameStates)
        {
            // The object initializer runs after Frame's parameterless constructor, so the Bars
            // type and the new Guid that constructor sets are replaced by the stored values.
            return frameStates
                .Select(item => (IFrame)new Frame
                {
                    Id = item.Id,
                    Type = item.Type,
                    Height = new GridLength(item.HeightValue, item.HeightType)
                })
                .ToArray();
        }

        public static FrameState[] GetState(this IEnumerable<IFrame> frames)
        {
            return frames
                .Select(item => new FrameState
                {
                    Id = item.Id,
                    Type = item.Type,
                    HeightType = item.Height.GridUnitType,
                    HeightValue = item.Height.Value
                })
                .ToArray();
        }
    }
}
