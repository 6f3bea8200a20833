/*
 * Carries the inputs for one compilation: the source units, the language, the referenced assembly
 * file names, and the output path and in-memory flag. Code is always a fresh list, copied from the
 * optional sequence when one is given.
 */
using System;
using System.Collections.Generic;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Algo.Core
{
    [Serializable]
    public class CompilationParameters
    {
        public bool GenerateInMemory { get; set; }
        public string OutputAssembly { get; set; }
        public List<string> Code { get; }
        public CodeLanguage Language { get; set; }
        public string[] ReferencedAssemblies { get; set; }

        public CompilationParameters(IEnumerable<string> codes = null)
        {
            Code = codes == null ? new List<string>() : new List<string>(codes);
        }
    }
}
