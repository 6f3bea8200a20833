/*
 * Describes a chart template by key and predefined flag; GetName shows user templates by their key
 * and predefined ones by a localized string.
 */
namespace SolnoTix.UI.Business.ChartTemplates
{
    public class TemplateInfo : SolnoTix.Charts.Interfaces.ITemplateInfo
    {
        public string Key { get; private set; }

        public bool IsPredefined { get; private set; }

        public string GetName(IxneDor.Interfaces.Localization.ILocalizationProvider provider)
        {
            if (!IsPredefined)
            {
                return Key;
            }
            // Key Line, for example, is looked up as ChartTemplate_Line.
            return provider.GetString("ChartTemplate_" + Key, false);
        }

        public TemplateInfo(string key, bool isPredefined)
        {
            Key = key;
            IsPredefined = isPredefined;
        }

        public override string ToString()
        {
            return Key;
        }
    }
}
