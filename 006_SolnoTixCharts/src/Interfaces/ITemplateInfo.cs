/*
 * Describes one template by key and predefined flag, with its display name taken from a
 * localization provider.
 */
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Charts.Interfaces
{
    public interface ITemplateInfo
    {
        string Key
        {
            get;
        }
        bool IsPredefined
        {
            get;
        }
        string GetName(ILocalizationProvider provider);
    }
}
