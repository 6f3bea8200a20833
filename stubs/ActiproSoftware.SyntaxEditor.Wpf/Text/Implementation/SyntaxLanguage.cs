// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a syntax language holding its services.
namespace ActiproSoftware.Text.Implementation
{
    using System.Collections.Generic;

    /// <summary>
    /// A language named by its key; there is no highlighting here, the language keeps its
    /// services and line commenter.
    /// </summary>
    public class SyntaxLanguage : ISyntaxLanguage
    {
        private readonly Dictionary<System.Type, object> services = new Dictionary<System.Type, object>();

        /// <summary>
        /// Creates the language.
        /// </summary>
        public SyntaxLanguage(string key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Plain text: no syntax.
        /// </summary>
        public static ISyntaxLanguage PlainText { get; } = new SyntaxLanguage("PlainText");

        /// <summary>
        /// The language's name.
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// The line commenter, or null.
        /// </summary>
        public ILineCommenter LineCommenter { get; private set; }

        /// <summary>
        /// Sets the line commenter.
        /// </summary>
        public void RegisterLineCommenter(ILineCommenter commenter)
        {
            this.LineCommenter = commenter;
        }

        /// <summary>
        /// Registers a service under its type and the interfaces it implements.
        /// </summary>
        public void RegisterService(object service)
        {
            lock (this.services)
            {
                this.services[service.GetType()] = service;
                foreach (var type in service.GetType().GetInterfaces())
                {
                    this.services[type] = service;
                }
            }
        }

        /// <summary>
        /// The registered service of a type, or null.
        /// </summary>
        public T GetService<T>() where T : class
        {
            lock (this.services)
            {
                return this.services.TryGetValue(typeof(T), out var service) ? (T)service : null;
            }
        }

        /// <summary>
        /// The registered navigable symbol provider, or null.
        /// </summary>
        public INavigableSymbolProvider GetNavigableSymbolProvider() => this.GetService<INavigableSymbolProvider>();
    }
}
