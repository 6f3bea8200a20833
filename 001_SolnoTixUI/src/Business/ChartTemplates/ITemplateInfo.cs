/*
 * Describes a chart template by key and predefined flag, with a name resolved through a
 * localization provider.
 */
using GALVENO.Services.Localization;

namespace SolnoTix.UI.Business.ChartTemplates
{
    public interface ITemplateInfo
    {   
        string Key { get; }
   
        bool IsPredefined { get; }

        string GetName(ILocalizationProvider provider);
    }
}
