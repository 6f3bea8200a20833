/*
 * An optional parameter sent as sc, with start for true and end for false; login and logout
 * requests add it.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class SessionControl : Parameter
    {
        public SessionControl(bool isStart) : base(isStart ? "start" : "end")
        {
        }

        public override string Name
        {
            get
            {
                return "sc";
            }
        }
    }
}
