/*
 * Lists the feedback categories. Only NewIdeas and WhatIsMissing carry a Description attribute
 * with readable text; the other members have none.
 */
using System.ComponentModel;

// ReSharper disable InconsistentNaming
namespace SolnoTix.Services.Queues.Requests
{
    public enum FeedbackType
    {
        Charts,
        Design,
        
        [Description("New ideas")]
        NewIdeas,
        
        [Description("What is missing?")]
        WhatIsMissing,
        
        Other
    }
}
