/*
 * Marks a parameter as required. A request holding one with a null or empty value is logged and
 * not sent.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public abstract class RequiredParameter : Parameter
    {
        protected RequiredParameter(string value)
            : base(value)
        {
        }

        public override bool IsRequired
        {
            get { return true; }
        }
    }
}
