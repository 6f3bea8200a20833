/*
 * Builds a source snippet that declares the assembly-level Guid attribute in C# or VB.NET syntax,
 * and AlgoAnalyzer later reads that Guid as the package id; any other language gets an empty
 * string, so no Guid is added.
 */
using System;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.CodeRepository
{
    public static class AssemblyFormatter
    {
        public static string Format(CodeLanguage language, Guid guid)
        {
            switch (language)
            {
                case CodeLanguage.CSharp:
                    return string.Format(
                        "using System.Reflection;\nusing System.Runtime.InteropServices;\n[assembly: Guid(\"{0}\")]",
                        guid);
                case CodeLanguage.VbNet:
                    return string.Format(
                        "Imports System.Reflection\nImports System.Runtime.InteropServices\n<Assembly: Guid(\"{0}\")>",
                        guid);
                default:
                    return string.Empty;
            }
        }
    }
}
