/*
 * Enumerates activity message kinds: Trace is -1, and the rest count up from 0 to 4.
 */
namespace SolnoTix.Services.Notifications
{
    public enum ActivityMessageType
    {
        Trace = -1,
        Information = 0,
        Confirmation = 1,
        Error = 2,
        Warning = 3,
        Alert = 4
    }
}
