using System.ComponentModel;

namespace SolnoTix.Charts.Services.CodeRepository
{
    /// <summary>
    /// The Code language
    /// </summary>
    public enum CodeLanguage
    {
        /// <summary>
        /// CSharp Language
        /// </summary>
        [Description("C#")]
		CSharp,     
        
        /// <summary>
        /// VB Language
        /// </summary>
        [Description("VB")]
        VbNet,      
    }
}
