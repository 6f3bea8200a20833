namespace GALVENO.Services.SystemEnvironment
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Fills the properties of a parameters object that carry CommandLineSwitchAttribute from a
    /// command line: "-name value" (or "/name value") for a text property, "-name" alone for a
    /// flag. A switch may also be given by its CommandLineAliasAttribute alias. Words before the
    /// first switch (the program path) and unknown switches are skipped.
    /// </summary>
    public class CommandLineParser
    {
        private readonly string _commandLine;
        private readonly object _parameters;
        private readonly string _schema;

        public CommandLineParser(string commandLine, object parameters, string schema)
        {
            _commandLine = commandLine ?? string.Empty;
            _parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
            _schema = schema;
        }

        /// <summary>
        /// Sets the properties named on the command line; the others keep their values.
        /// </summary>
        public void Parse()
        {
            var switches = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in new CommandLineSwitchAttributesCollection(_parameters.GetType(), _schema).Cast<Tuple<CommandLineSwitchAttribute, PropertyInfo>>())
            {
                switches[item.Item1.Name] = item.Item2;
                foreach (var alias in item.Item2.GetCustomAttributes(typeof(CommandLineAliasAttribute), true).Cast<CommandLineAliasAttribute>())
                {
                    switches[alias.Alias] = item.Item2;
                }
            }

            var words = Split(_commandLine);
            for (var i = 0; i < words.Count; i++)
            {
                if (!IsSwitch(words[i]))
                {
                    continue;
                }

                PropertyInfo property;
                if (!switches.TryGetValue(words[i].TrimStart('-', '/'), out property) || !property.CanWrite)
                {
                    continue;
                }

                if (property.PropertyType == typeof(bool))
                {
                    property.SetValue(_parameters, true, null);
                }
                else if (i + 1 < words.Count && !IsSwitch(words[i + 1]))
                {
                    property.SetValue(_parameters, Convert.ChangeType(words[++i], property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                }
            }
        }

        private static bool IsSwitch(string word)
        {
            return word.Length > 1 && (word[0] == '-' || word[0] == '/');
        }

        /// <summary>
        /// Splits at spaces outside double quotes; the quotes are removed.
        /// </summary>
        private static List<string> Split(string commandLine)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            var quoted = false;
            var hasWord = false;
            foreach (var c in commandLine)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    hasWord = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (hasWord)
                    {
                        words.Add(word.ToString());
                        word.Clear();
                        hasWord = false;
                    }
                }
                else
                {
                    word.Append(c);
                    hasWord = true;
                }
            }

            if (hasWord)
            {
                words.Add(word.ToString());
            }

            return words;
        }
    }
}
