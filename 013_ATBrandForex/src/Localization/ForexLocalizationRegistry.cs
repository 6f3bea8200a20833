using System.CodeDom.Compiler;
using GALVENO.Services.Localization;
using Prism.Events;

namespace AT.Brand.Forex.Localization
{
    [GeneratedCode("TT", "4.0.0.0")]
    public class LocalizationObject
    {
        public string Id { get; set; }
        public string OneClickOrder_DisclaimerDialog_AgreementText { get; set; }
        public string OneClickOrder_DisclaimerDialog_CheckText { get; set; }
        public string IndicatorOrder_DisclaimerDialog_AgreeText { get; set; }
        public string IndicatorOrder_DisclaimerDialog_DontAgreeText { get; set; }
        public string IndicatorOrder_DisclaimerDialog_Title { get; set; }
    }

    public class ForexLocalizationRegistry : LocalizationRegistry, IForexLocalizationRegistry
    {
        public ForexLocalizationRegistry(IEventAggregator eventAggregator, ILocalizationService localizationService)
            : base(eventAggregator, localizationService, new XmlLocalizationLoader(typeof(ForexLocalizationRegistry).Assembly, ".Localization.Localization.xml", typeof(LocalizationObject)))
        {
        }
    }
}
