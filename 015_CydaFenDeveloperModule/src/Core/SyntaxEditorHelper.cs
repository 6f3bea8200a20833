namespace CydaFen.DeveloperModule.Core
{
    using System;
    using System.Collections.Generic;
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
        private static Dictionary<string, ISyntaxLanguage> _languages;

        /// <summary>
        /// Starts keeping the language definitions once read, so every editor opened until
        /// <see cref="DeInitialize"/> shares them instead of reading them again.
        /// </summary>
        public static void Initialize()
        {
            _languages = new Dictionary<string, ISyntaxLanguage>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Drops the language definitions kept since <see cref="Initialize"/>.
        /// </summary>
        public static void DeInitialize()
        {
            _languages = null;
        }

        /// <summary>
        /// Reads the language definition embedded under the given file name (for example
        /// "CSharp.langdef"); null when this assembly embeds no such definition.
        /// </summary>
        public static ISyntaxLanguage LoadLanguageDefinitionFromResourceStream(string filename)
        {
            var languages = _languages;
            if (languages != null && languages.TryGetValue(filename, out var known))
                return known;

            ISyntaxLanguage language;
            using (var stream = OpenResource(filename))
            {
                language = stream == null ? null : new SyntaxLanguageDefinitionSerializer().LoadFromStream(stream);
            }

            if (languages != null && language != null)
                languages[filename] = language;
            return language;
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
