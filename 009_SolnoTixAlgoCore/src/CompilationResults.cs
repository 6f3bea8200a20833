/*
 * Collects compiler errors, warnings and output lines, and also acts as an information sink, so
 * analysis messages land in the same collections. It can be built empty, from CodeDom compiler
 * results, or from a single error message.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Reflection;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Algo.Core
{
    public class CompilationResults : IInformationSink
    {
        public string OutputAssemblyPath { get; set; }
        public CompilerErrorCollection Errors { get; set; }
        public StringCollection Output { get; set; }
        public bool IsSuccess { get; set; }
        public Assembly CompiledAssembly { get; set; }

        public CompilationResults()
        {
            Output = new StringCollection();
            Errors = new CompilerErrorCollection();
            IsSuccess = false;
        }

        public CompilationResults(CompilerResults results)
        {
            Errors = results.Errors;
            Output = results.Output;
            // Success follows the native compiler's exit code of zero, and the compiled assembly
            // is read only when the build succeeded.
            IsSuccess = results.NativeCompilerReturnValue == 0;
            CompiledAssembly = IsSuccess ? results.CompiledAssembly : null;
        }

        /// <summary>
        /// The message goes through Add, so it appears both in Errors and as an "Error: " line in
        /// Output.
        /// </summary>
        public CompilationResults(string error)
        {
            Output = new StringCollection();
            Errors = new CompilerErrorCollection();
            Add(InfoType.Error, error);
        }

        public void Add(InfoType type, string text)
        {
            switch (type)
            {
                case InfoType.Info:
                    Output.Add(text);
                    break;
                case InfoType.Warning:
                    Errors.Add(new CompilerError { ErrorText = text, IsWarning = true });
                    Output.Add("Warning: " + text);
                    break;
                case InfoType.Error:
                    Errors.Add(new CompilerError { ErrorText = text, IsWarning = false });
                    Output.Add("Error: " + text);
                    // An error reported after the build, for example by the analyzer, turns a
                    // successful build into a failure. Warnings leave IsSuccess unchanged.
                    IsSuccess = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
