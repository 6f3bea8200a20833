namespace GALVENO.Services.Logging
{
    using System.Collections.Generic;
    using log4net.Core;
    using log4net.Filter;

    /// <summary>
    /// log4net filter that accepts an event only when every added filter accepts it; when any of
    /// them denies or stays neutral, the event is passed on to the next filter of the appender.
    /// </summary>
    public class AndFilter : FilterSkeleton
    {
        private readonly List<IFilter> _filters = new List<IFilter>();

        /// <summary>
        /// Adds a filter that must accept the event.
        /// </summary>
        public void AddFilter(IFilter filter)
        {
            _filters.Add(filter);
        }

        /// <inheritdoc />
        public override FilterDecision Decide(LoggingEvent loggingEvent)
        {
            foreach (var filter in _filters)
            {
                if (filter.Decide(loggingEvent) != FilterDecision.Accept)
                {
                    return FilterDecision.Neutral;
                }
            }

            return _filters.Count > 0 ? FilterDecision.Accept : FilterDecision.Neutral;
        }
    }
}
