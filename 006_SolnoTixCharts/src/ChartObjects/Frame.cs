/*
 * Describes one chart frame with a fresh Guid, a type and a grid height: Trend frames get a fixed
 * height of 20, other types a star height of 0, and the parameterless constructor makes Bars.
 */
using System;
using System.Windows;
using IxneDor.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects
{
    public class Frame : IFrame
    {
        public Frame() : this(FrameType.Bars)
        {
        }

        public Frame(FrameType type)
        {
            Id = Guid.NewGuid();
            Type = type;
            Height = type == FrameType.Trend ? new GridLength(20) : new GridLength(0, GridUnitType.Star);
        }

        public Guid Id { get; set; }

        public FrameType Type { get; set; }

        public GridLength Height { get; set; }

        public IContainer Container { get; set; }
    }
}
