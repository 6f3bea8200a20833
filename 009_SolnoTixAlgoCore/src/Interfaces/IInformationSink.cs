/*
 * Receives messages tagged as info, warning or error, one text at a time.
 */
namespace SolnoTix.Algo.Core.Interfaces
{
    public enum InfoType
    {
        Info,
        Warning,
        Error
    }

    public interface IInformationSink
    {
        void Add(InfoType type, string text);
    }
}
