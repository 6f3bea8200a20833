/*
 * The base for every hit field: a wire name plus a string value. A parameter is optional unless a
 * subclass overrides IsRequired, and a required one with an empty value stops the request from
 * being sent.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public abstract class Parameter
    {
        protected Parameter(string value)
        {
            Value = value; 
        }

        public string Value { get; set; }

        public abstract string Name { get; }

        public virtual bool IsRequired
        {
            get { return false; }
        }
    }
}
