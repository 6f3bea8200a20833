namespace SolnoTix.Services.DataObjects.Extensions
{
    /// <summary>Pattern with title, URL and icon.</summary>
    public class TitledUrlPattern
    {
        /// <summary>
        ///     Title key.
        /// </summary>
        private const string TitleKey = "title";

        /// <summary>
        ///     URL key.
        /// </summary>
        private const string UrlKey = "link";

        /// <summary>
        ///     Icon key.
        /// </summary>
        private const string IconKey = "icon";

        /// <summary>Name string.</summary>
        public string Title { get; private set; }

        /// <summary>Value string.</summary>
        public string Url { get; private set; }

        /// <summary>Icon URL or base64 encoded icon string.</summary>
        public string Icon { get; private set; }

        /// <summary>
        ///     Return true if title or/and url not set.
        /// </summary>
        /// <returns>'true' - one token not set, 'false' - other state.</returns>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Url);
        }

        /// <summary>
        /// Reads comma-separated "key:value" tokens, each wrapped in one character at each end.
        /// Example: "{title:Help}" gives key "title" and value "Help". Keys match ignoring case,
        /// unknown keys are skipped, and a repeated key keeps its last value. A comma inside a
        /// value splits the token, and a null line throws.
        /// </summary>
        public TitledUrlPattern(string line)
        {
            var tokens = line.Split(',');
            foreach (var token in tokens)
            {
                if (!string.IsNullOrEmpty(token))
                {
                    var splitterIndex = token.IndexOf(":", System.StringComparison.Ordinal);
                    // A colon at index zero or a missing colon skips the token, so an empty key is
                    // never read.
                    if (splitterIndex > 0)
                    {
                        // Starts at 1 to drop the leading wrapper character before the key.
                        var key = token.Substring(1, splitterIndex - 1);
                        // Drops the trailing wrapper character; a token ending right after the
                        // colon makes this length negative and throws.
                        var value = token.Substring(splitterIndex + 1, token.Length - splitterIndex - 2);
                        if (string.Compare(key, TitleKey, System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Title = value;
                        }
                        else if (string.Compare(key, UrlKey, System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Url = value;
                        }
                        else if (string.Compare(key, IconKey, System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Icon = value;
                        }
                    }
                }
            }
        }
    }
}
