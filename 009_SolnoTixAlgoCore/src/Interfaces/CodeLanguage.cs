/*
 * Source languages for algorithm code, each with a display label in its Description attribute.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Core.Interfaces
{
    public enum CodeLanguage
    {
        [Description("C#")]
        CSharp = 0,

        [Description("VB")]
        VbNet = 1
    }
}
