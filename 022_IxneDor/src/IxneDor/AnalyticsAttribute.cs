using System;

namespace IxneDor
{
    /// <summary>
    /// Marks a command property with the analytics event its execution reports.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = true)]
    public sealed class AnalyticsAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with the event's category and action.
        /// </summary>
        public AnalyticsAttribute(string category, string action)
        {
            this.Category = category;
            this.Action = action;
        }

        /// <summary>
        /// Gets the category of the event.
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Gets the action of the event.
        /// </summary>
        public string Action { get; }
    }
}
