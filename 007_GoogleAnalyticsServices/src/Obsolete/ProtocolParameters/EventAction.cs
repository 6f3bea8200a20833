/*
 * A parameter sent as ea. Unlike the other optional parameters, it throws ArgumentException on a
 * null or empty value, so an event without an action fails inside EventRequest.InvokeService.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    using System;

    public class EventAction : Parameter
    {
        public EventAction(string value)
            : base(value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value must not be empty.", "value");
            }
        }

        public override string Name
        {
            get { return "ea"; }
        }
    }
}
