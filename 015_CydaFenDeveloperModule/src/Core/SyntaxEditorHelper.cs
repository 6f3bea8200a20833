namespace CydaFen.DeveloperModule.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Implementation;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

    /// <summary>
    /// Loads the editor's language definitions and code snippets from the resources embedded in
    /// this assembly.
    /// </summary>
    public static class SyntaxEditorHelper
    {
        /// <summary>
        /// Reads the language definition embedded under the given file name (for example
        /// "CSharp.langdef"); null when this assembly embeds no such definition.
        /// </summary>
        public static ISyntaxLanguage LoadLanguageDefinitionFromResourceStream(string filename)
        {
            using (var stream = OpenResource(filename))
            {
                return stream == null ? null : new SyntaxLanguageDefinitionSerializer().LoadFromStream(stream);
            }
        }

        /// <summary>
        /// Gets the sample C# code snippets; null, so the editor offers none, because this
        /// assembly embeds no snippet files.
        /// </summary>
        public static ICodeSnippetFolder LoadSampleCSharpCodeSnippetsFromResources()
        {
            return null;
        }

        /// <summary>
        /// Gets the sample VB code snippets; null, so the editor offers none, because this
        /// assembly embeds no snippet files.
        /// </summary>
        public static ICodeSnippetFolder LoadSampleVBCodeSnippetsFromResources()
        {
            return null;
        }

        /// <summary>
        /// Opens the embedded resource whose name ends with "." and the file name; null when there is none.
        /// </summary>
        private static Stream OpenResource(string filename)
        {
            var assembly = typeof(SyntaxEditorHelper).Assembly;
            var name = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("." + filename, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : assembly.GetManifestResourceStream(name);
        }
    }
}
