/*
 * Base for visitors that must know which part of an object the user acted on. The caller sets
 * AffectedParts before visiting, and FindPart returns the part owned by the visited object.
 */
using System;
using System.Linq;
using SolnoTix.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public abstract class PartAwareVisitor : ChartObjectVisitorBase, IPartAwareVisitor
    {
        /// <summary>
        /// This starts as an empty array, not null, so FindPart can run before anything is
        /// assigned, though First throws on the empty array.
        /// </summary>
        private IChartObjectPart[] _affectedParts = new IChartObjectPart[0];

        protected PartAwareVisitor()
        {
        }

        public IChartObjectPart[] AffectedParts
        {
            get { return _affectedParts; }
            set {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _affectedParts = value;
            }
        }

        protected IChartObjectPart FindPart(IChartObject chartObject)
        {
            // Owner is compared with ==, which is reference equality for these interface types.
            // First throws InvalidOperationException if no part is owned by the object.
            return AffectedParts.First(p => p.Owner == chartObject);
        }
    }
}
