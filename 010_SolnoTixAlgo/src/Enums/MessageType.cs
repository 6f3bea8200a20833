/*
 * Two kinds of message: Error, the zero value, or Information.
 */
namespace SolnoTix.Algo.Enums
{
    public enum MessageType
    {
        Error,

        Information
    }
}
