/*
 * Wraps a LevelLineAttribute as an ILevelLine; style, colour, value and thickness are read from
 * the attribute, while the index is supplied by the creator.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class LevelLineAdapter : ILevelLine
    {
        private readonly LevelLineAttribute _levelLineAttribute;

        #region Implementation of ILevelLine

        public LineStyle Style { get { return _levelLineAttribute.Style; } }

        public OutputColor Color { get { return _levelLineAttribute.Color; } }

        public decimal Value { get { return _levelLineAttribute.Value; } }

        public int Index { get; private set; }

        public int Thickness { get { return _levelLineAttribute.Thickness; }}
        #endregion

        /// <summary>
        /// index is the caller's position for the line; AlgorithmAdapter passes the attribute's
        /// place in the type's attribute list.
        /// </summary>
        public LevelLineAdapter(LevelLineAttribute levelLineAttribute, int index)
        {
            // Rejected early, because every getter dereferences the attribute.
            if (levelLineAttribute == null) throw new ArgumentNullException("levelLineAttribute");

            _levelLineAttribute = levelLineAttribute;

            Index = index;
        }

    }
}
