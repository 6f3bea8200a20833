/*
 * Compiles source units with the CodeDom provider named by the language's description and wraps
 * the outcome in CompilationResults. It first throws if there is no code, if the language has no
 * name, or if the system does not know the language. It then passes the output settings and
 * references to the provider and appends a build summary line to the output. The output path is
 * recorded only when the build succeeded.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;

namespace SolnoTix.Algo.Core
{
    public class Compiler : ICompiler
    {
        public CompilationResults Compile(CompilationParameters parameters)
        {
            if (!parameters.Code.Any())
            {
                throw new InvalidOperationException("You must supply some code");
            }

            // The language's description text serves as the CodeDom provider name.
            var providerType = parameters.Language.GetDescription();

            if (string.IsNullOrEmpty(providerType))
            {
                throw new InvalidOperationException("You must supply the name of a known language");
            }

            if (!CodeDomProvider.IsDefinedLanguage(providerType))
            {
                throw new InvalidOperationException("That language is not known on this system");
            }

            using (var codeDomProvider = CodeDomProvider.CreateProvider(providerType))
            {
                // Starting from the provider's default compiler parameters keeps any compiler
                // options configured for that language.
                var @params = CodeDomProvider.GetCompilerInfo(providerType).CreateDefaultCompilerParameters();
                @params.GenerateInMemory = parameters.GenerateInMemory;
                @params.OutputAssembly = parameters.OutputAssembly;

                if (parameters.ReferencedAssemblies.IsNotEmpty())
                {
                    @params.ReferencedAssemblies.AddRange(parameters.ReferencedAssemblies);
                }

                var results = codeDomProvider.CompileAssemblyFromSource(@params, parameters.Code.ToArray());

                // If the compiler appended .dll to the requested name, for example producing
                // "pkg.dll" for output "pkg", the file is moved to the exact requested path,
                // replacing any older file there.
                if (File.Exists(parameters.OutputAssembly + ".dll"))
                {
                    File.Delete(parameters.OutputAssembly);
                    File.Move(parameters.OutputAssembly + ".dll", parameters.OutputAssembly);
                }
                
                var text = string.Format("{1}=============== Build {0}", 
                    (results.NativeCompilerReturnValue == 0 ? "succeeded" : "failed"),
                    DateTime.Now);

                // The line goes into the compiler's own output collection, which
                // CompilationResults then exposes as Output.
                results.Output.Add(text);

                var r = new CompilationResults(results);
                if (r.IsSuccess)
                {
                    r.OutputAssemblyPath = parameters.OutputAssembly;
                }

                return r;
            }
        }
    }
}
