/*
 * Compiles source text into an assembly with the CodeDom provider for the requested language, and
 * wraps the outcome in a CompilationResults. The parameters are checked first: the reference list
 * is replaced, and code and language are validated. The compile then runs under the language's
 * default settings plus the caller's in-memory flag and output name. If the assembly was written
 * under the output name plus ".dll", it is renamed back. A build status line is appended to the
 * compiler output, and the output path is reported only for a successful build.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.CodeRepository
{
    public class Compiler : ICompiler
    {
        public CompilationResults Compile(CompilationParameters p)
        {
            // Assigns rather than appends, so any references the caller set are discarded and
            // every compile uses exactly these three.
            p.ReferencedAssemblies = new[]
                                     {
                                         // The full path, so the compiler finds the assembly
                                         // wherever the program runs from.
                                         typeof(IAlgorithm).Assembly.Location,
                                         "System.dll",
                                         "System.Core.dll"
                                     };

            // An empty sequence of source texts is rejected before any provider is created.
            if (!p.Code.Any()) throw new InvalidOperationException("You must supply some code");

            // The CodeDom language name comes from the description of the p.Language value; an
            // empty result is rejected on the next line.
            string language = p.Language.GetDescription(false);

            if (String.IsNullOrEmpty(language)) throw new InvalidOperationException("You must supply the name of a known language");

            // IsDefinedLanguage checks the providers configured on this machine, so a valid name
            // can still fail here.
            if (!CodeDomProvider.IsDefinedLanguage(language)) throw new InvalidOperationException("That language is not known on this system");

            using (var provider = CodeDomProvider.CreateProvider(language))
            {
                // Starts from the language's own default compiler parameters, so only the
                // in-memory flag, output name and references differ from them.
                CompilerParameters settings = CodeDomProvider.GetCompilerInfo(language).CreateDefaultCompilerParameters();

                settings.GenerateInMemory = p.GenerateInMemory;
                settings.OutputAssembly = p.OutputAssembly;

                if (p.ReferencedAssemblies.IsNotEmpty()) settings.ReferencedAssemblies.AddRange(p.ReferencedAssemblies);

                CompilerResults results = provider.CompileAssemblyFromSource(settings, p.Code.ToArray());

                // File.Move fails when its target exists, so any file already at the requested
                // path is deleted first; the assembly then ends up under exactly p.OutputAssembly.
                if(System.IO.File.Exists(p.OutputAssembly+".dll"))
                {
                    System.IO.File.Delete(p.OutputAssembly);
                    System.IO.File.Move(p.OutputAssembly+".dll", p.OutputAssembly);
                }

                // The timestamp ({1}) comes before the banner, giving for example
                // "<date>=============== Build succeeded"; a native return value of 0 counts as
                // success.
                string status = String.Format("{1}=============== Build {0}"
                                              , results.NativeCompilerReturnValue == 0 ? "succeeded" : "failed"
                                              , DateTime.Now);

                results.Output.Add(status);

                // The output path is given only when the build succeeded.
                var compilation = new CompilationResults(results);
                if (compilation.IsSuccess)
                {
                    compilation.OutputAssemblyPath = p.OutputAssembly;
                }

                return compilation;
            }
        }
    }
}
