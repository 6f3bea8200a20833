/*
 * An optional parameter sent as exd, holding the description text of an exception hit.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ExceptionDescription : Parameter
    {
        public ExceptionDescription(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "exd"; }
        }
    }
}
