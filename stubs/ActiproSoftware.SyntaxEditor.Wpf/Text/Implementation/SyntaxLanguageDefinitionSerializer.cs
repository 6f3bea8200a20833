// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the reader of .langdef language definitions.
namespace ActiproSoftware.Text.Implementation
{
    using System.IO;
    using System.Xml.Linq;

    /// <summary>
    /// Reads a language definition (an XML document); the language is named by the root's Key
    /// attribute.
    /// </summary>
    public class SyntaxLanguageDefinitionSerializer
    {
        /// <summary>
        /// Reads a language from the stream.
        /// </summary>
        public ISyntaxLanguage LoadFromStream(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            return new SyntaxLanguage((string)root.Attribute("Key") ?? root.Name.LocalName);
        }
    }
}
