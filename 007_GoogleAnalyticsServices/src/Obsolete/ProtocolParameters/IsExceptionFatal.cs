/*
 * An optional parameter sent as exf, encoding true as 1 and false as 0.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class IsExceptionFatal : Parameter
    {
        public IsExceptionFatal(bool value)
            : base(value ? "1" : "0")
        {           
        }

        public override string Name
        {
            get { return "exf"; }
        }       
    }
}
