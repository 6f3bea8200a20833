/*
 * Carries the input for one compilation: source texts, language, referenced assemblies and output
 * options. Create pairs the package source with a generated Guid attribute, so the compiled
 * assembly carries package.Id, which the analyzer later reads as the package id.
 */
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.CodeRepository
{
    [System.Serializable]
    public class CompilationParameters
    {
        public bool GenerateInMemory { get; set; }

        public string OutputAssembly { get; set; }

        public List<string> Code { get; private set; }

        public CodeLanguage Language { get; set; }

        public string[] ReferencedAssemblies { get; set; }

        public CompilationParameters(IEnumerable<string> codes = null)
        {
            // Copies the given texts into a new list; null gives an empty list.
            Code = codes == null ? new List<string>() : new List<string>(codes);
        }

        public static CompilationParameters Create(CodePackage package)
        {
            var assemlyAttr = AssemblyFormatter.Format(package.Language, package.Id);
            var param = new CompilationParameters(new[] { package.Code, assemlyAttr });
            param.Language = package.Language;
            return param;
        }
    }
}
