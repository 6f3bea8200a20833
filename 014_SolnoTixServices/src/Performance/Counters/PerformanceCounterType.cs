/*
 * Defines the fixed set of counter kinds as an Enumeration subclass. Each named instance is
 * created once, in the static constructor, through a shared EnumerationSource. Because the
 * constructor is private, instances come only through Create, which hands the key to the source.
 */
using IxneDor.Enums;

namespace SolnoTix.Services.Performance.Counters
{
    /// <summary>
    /// Represents a performance statistics type of counter: action, command, method etc.
    /// </summary>
    public class PerformanceCounterType : Enumeration
    {
        /// <summary>
        /// The source is given a lambda that builds an instance from an id and a name. This lets it
        /// call the private constructor.
        /// </summary>
        protected static readonly EnumerationSource<PerformanceCounterType> Source = new EnumerationSource<PerformanceCounterType>((id, name) => new PerformanceCounterType(id, name));

        private PerformanceCounterType(int id, string name) : base(id, name)
        {
        }

        public static PerformanceCounterType TradingActions { get; private set; }
        public static PerformanceCounterType Actions { get; private set; }
        public static PerformanceCounterType Views { get; private set; }
        public static PerformanceCounterType Dialogs { get; private set; }
        public static PerformanceCounterType Chart { get; private set; }
        public static PerformanceCounterType Requests { get; private set; }
        public static PerformanceCounterType RequestsFailed { get; private set; }

        /// <summary>
        /// Each property's own name is passed as its key, so a kind's key always matches its
        /// property name.
        /// </summary>
        static PerformanceCounterType()
        {
            TradingActions = Create(nameof(TradingActions));
            Actions = Create(nameof(Actions));
            Views = Create(nameof(Views));
            Dialogs = Create(nameof(Dialogs));
            Chart = Create(nameof(Chart));
            Requests = Create(nameof(Requests));
            RequestsFailed = Create(nameof(RequestsFailed));
        }

        protected static PerformanceCounterType Create(string key)
        {
            return Source.Create(key);
        }
    }
}
