using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace SolnoTix.TerminalModule.Business.Localization
{
	
    
    /// <summary>
    /// Represents a mim-mapping class for Localization.xml
    /// </summary>
    [GeneratedCode("TT", "4.0.0.0")]
    [ExcludeFromCodeCoverage]
    public class LocalizationObject
    {
		public string Id { get; set; }
		public string GS_INTRODUCTION { get; set; }
		public string GS_NAVIGATING_THE_PLATFORM { get; set; }
		public string GS_TRADING { get; set; }
		public string GS_USING_CHARTS { get; set; }
		public string GS_MANAGING_YOUR_ACCOUNT { get; set; }
		public string GS_MORE_INFO { get; set; }
		public string GS_Introduction_dontshow { get; set; }
		public string GS_Introduction_text { get; set; }
		public string GS_Introduction_text1 { get; set; }
		public string GS_Welcome { get; set; }
		public string GS_GET_STARTED { get; set; }
		public string GS_PREVIOUS { get; set; }
		public string GS_NEXT { get; set; }
		public string GS_Page_Navigation_Caption { get; set; }
		public string GS_Page_Navigation_Text1 { get; set; }
		public string GS_Page_Navigation_Text2 { get; set; }
		public string GS_Page_Navigation_Text3 { get; set; }
		public string GS_Page_Trading_Caption { get; set; }
		public string GS_Page_Trading_Text1 { get; set; }
		public string GS_Page_Trading_Text2 { get; set; }
		public string GS_Page_Trading_Text3 { get; set; }
		public string GS_Page_Charts_Caption { get; set; }
		public string GS_Page_Charts_Text1 { get; set; }
		public string GS_Page_Charts_Text2 { get; set; }
		public string GS_Page_Charts_Text3 { get; set; }
		public string GS_Page_Account_Caption { get; set; }
		public string GS_Page_Account_Text1 { get; set; }
		public string GS_Page_Account_Text2 { get; set; }
		public string GS_Page_Account_Text3 { get; set; }
		public string GS_Page_More_Caption { get; set; }
		public string GS_Page_More_NEED_HELP { get; set; }
		public string GS_Page_More_DONE { get; set; }
		public string GS_Title { get; set; }
    }
}
