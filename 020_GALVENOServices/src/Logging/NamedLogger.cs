namespace GALVENO.Services.Logging
{
    using System;

    /// <summary>
    /// Log named after the class that writes to it (its full type name), so that its output can be
    /// routed by the configuration like any other log4net logger of that class.
    /// </summary>
    public class NamedLogger : LoggerBase, INamedLogger
    {
        public NamedLogger(Type type)
            : base(type.FullName)
        {
        }
    }
}
