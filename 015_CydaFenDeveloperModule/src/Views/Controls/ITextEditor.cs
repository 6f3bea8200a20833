/*
 * Wraps a syntax editor control with code text, modified and read-only flags, cursor jumps, focus,
 * and language switching.
 */
using System;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Views.Controls
{
    public interface ITextEditor
    {
        SyntaxEditor Control { get; }
        /// <summary>
        /// Paired with IsModified so owners can follow its changes.
        /// </summary>
        event EventHandler IsModifiedChanged;
        bool IsModified { get; set; }
        bool IsReadOnly { get; set; }
        string Code { get; set; }
        void JumpTo(int line, int column);
        bool Focus();
        void SetLanguage(CodeLanguage language);
    }
}
