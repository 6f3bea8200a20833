/*
 * Describes a message shown to the client, with a headline, body text, a mandatory flag and an
 * image type.
 */
using SolnoTix.Services.ClientMessages;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public interface IClientMessage
    {
        string Headline { get; }
        string Message { get; }
        bool IsMandatory { get; }
        ClientMessageImageType ImageType { get; }
    }
}
