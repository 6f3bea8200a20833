/*
 * Toggles the expanded state of conditional and attached order balloons, but only when the part
 * recorded for the balloon in AffectedParts is its body part.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public class ClickVisitor : PartAwareVisitor, IClickVisitor
    {
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            // Clicks on any other part, such as the price line, leave IsExpanded unchanged.
            if (FindPart(balloon) == balloon.BodyPart)
            {
                balloon.IsExpanded = !balloon.IsExpanded;
            }
        }

        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            if (FindPart(balloon) == balloon.BodyPart)
            {
                balloon.IsExpanded = !balloon.IsExpanded;
            }
        }
    }
}
