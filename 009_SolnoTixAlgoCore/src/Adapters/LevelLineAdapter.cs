/*
 * Read-only view of one LevelLineAttribute that passes style, color, value and thickness straight
 * through and adds the position it was given at construction.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Adapters
{
    public class LevelLineAdapter : ILevelLine
    {
        private readonly LevelLineAttribute _levelLineAttribute;

        public LineStyle Style { get { return _levelLineAttribute.Style; } }

        public OutputColor Color { get { return _levelLineAttribute.Color; } }

        public decimal Value { get { return _levelLineAttribute.Value; } }

        public int Index { get; }

        public int Thickness { get { return _levelLineAttribute.Thickness; } }

        /// <summary>
        /// Rejects a null attribute, since every property reads from it; the index is stored as
        /// given, with no range check.
        /// </summary>
        public LevelLineAdapter(LevelLineAttribute levelLineAttribute, int index)
        {
            if (levelLineAttribute == null)
            {
                throw new ArgumentNullException(nameof(levelLineAttribute));
            }

            _levelLineAttribute = levelLineAttribute;
            Index = index;
        }
    }
}
