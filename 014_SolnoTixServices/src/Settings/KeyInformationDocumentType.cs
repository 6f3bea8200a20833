/*
 * Kinds of key-information documents, with implicit values 0 through 3.
 */
namespace SolnoTix.Services.Settings
{
    public enum KeyInformationDocumentType
    {
        Spread,
        CFD,
        Options,
        PRIIP
    }
}
