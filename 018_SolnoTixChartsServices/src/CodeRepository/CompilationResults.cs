/*
 * Collects compiler and analysis messages for one compilation. Info text goes only to Output,
 * while warnings and errors become CompilerError entries in Errors and are also written, with a
 * prefix, to Output. An error also clears IsSuccess. It can start empty with IsSuccess false, wrap
 * CodeDom CompilerResults, or start from a single error message.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;

namespace SolnoTix.Charts.Services.CodeRepository
{
    [Serializable]
    public class CompilationResults
    {
        public string OutputAssemblyPath { get; set; }

        public CompilerErrorCollection Errors { get; set; }

        public StringCollection Output { get; set; }

        public bool IsSuccess { get; private set; }

        public CompilationResults()
        {
            Output = new StringCollection();
            Errors = new CompilerErrorCollection();

            IsSuccess = false;
        }

        /// <summary>
        /// The collections are assigned by reference, so later Add calls append to the wrapped
        /// CompilerResults' own Errors and Output.
        /// </summary>
        public CompilationResults(CompilerResults r)
        {
            Errors = r.Errors;
            Output = r.Output;

            // Success is taken from the native compiler return value, where 0 counts as success.
            IsSuccess = r.NativeCompilerReturnValue == 0;
        }

        public CompilationResults(string error)
        {
            Output = new StringCollection();
            Errors = new CompilerErrorCollection();

            Add(InfoType.Error, error);
        }

        public void Add(
            InfoType type,
            string text)
        {
            switch (type)
            {
                case InfoType.Info:
                    Output.Add(text);
                    break;
                case InfoType.Warning:
                    Errors.Add(new CompilerError
                               {
                                   ErrorText = text,
                                   IsWarning = true
                               });

                    Output.Add("Warning: " + text);
                    break;
                case InfoType.Error:
                    Errors.Add(new CompilerError
                               {
                                   ErrorText = text,
                                   IsWarning = false
                               });
                    Output.Add("Error: " + text);
                    // Once an error is added, IsSuccess stays false, since only the
                    // CompilerResults constructor can set it to true.
                    IsSuccess = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
