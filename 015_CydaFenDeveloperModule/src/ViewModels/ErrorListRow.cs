/*
 * Wraps a CompilerError as a read-only row for an error list and maps IsWarning to the Warning or
 * Error category. Text, number and position are read straight from the error.
 */
using System.CodeDom.Compiler;

namespace CydaFen.DeveloperModule.ViewModels
{
    public class ErrorListRow
    {
        private readonly CompilerError _error;

        public ErrorCategory Category => _error.IsWarning ? ErrorCategory.Warning : ErrorCategory.Error;
        public string Text => _error.ErrorText;
        public string Number => _error.ErrorNumber;
        public int Line => _error.Line;
        public int Column => _error.Column;

        public ErrorListRow(CompilerError error)
        {
            _error = error;
        }
    }
}
