/*
 * Stores chart templates by string key with create-or-update, listing, cloning, renaming,
 * existence checks and deletion, plus a settable default key and a test for predefined templates.
 */
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.Business.ChartTemplates
{
    public interface IChartTemplateService
    {
        string DefaultTemplateKey { get; set; }
        void SaveOrUpdate(string key, ChartTemplate template);
        ITemplateInfo[] ListAll();
        void Clone(string sourceKey, string newKey);
        void Rename(string sourceKey, string newKey);
        bool Exists(string key);
        void Delete(string key);
        ChartTemplate Get(string key);
        bool IsPredefinedTemplate(string key);
    }
}
