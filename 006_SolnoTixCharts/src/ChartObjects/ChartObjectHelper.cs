/*
 * Extension methods over sequences of chart objects. Copy turns the objects into a state with
 * GetState, clones that state with CloneByXml and flattens the clone back with ToCollection, while
 * Visit hands a visitor to every object in turn.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Charts.ChartObjects.Visitors;

namespace SolnoTix.Charts.ChartObjects
{
    public static class ChartObjectHelper
    {
        public static IList<IChartObject> Copy(this IEnumerable<IChartObject> objects)
        {
            var stateHolder = objects.GetState().CloneByXml();
            return stateHolder.ToCollection();
        }

        public static void Visit(this IEnumerable<IChartObject> objects, IChartObjectVisitor visitor, ILogger logger)
        {
            foreach (var item in objects)
            {
                // A failing object is logged with the visitor type and the exception, and the loop
                // goes on to the next object.
                try
                {
                    item.Accept(visitor);
                }
                catch (Exception ex)
                {
                    logger.Error("Cannot accept visitor {0} to object {1} \n {2}",
                        visitor.GetType(), item, ex);
                }
            }
        }
    }
}
