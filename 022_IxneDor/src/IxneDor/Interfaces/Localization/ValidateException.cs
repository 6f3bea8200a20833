namespace IxneDor.Interfaces.Localization
{
    using System;

    /// <summary>
    /// Thrown when a value the user entered is not valid; carries the localization key of the message to show
    /// and the arguments to format it with.
    /// </summary>
    [Serializable]
    public class ValidateException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateException"/> class.
        /// </summary>
        /// <param name="localizationKey">The localization key of the message.</param>
        /// <param name="arguments">The arguments of the message.</param>
        public ValidateException(string localizationKey, params object[] arguments)
            : base(localizationKey)
        {
            this.LocalizationKey = localizationKey;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Gets the localization key of the message.
        /// </summary>
        public string LocalizationKey { get; }

        /// <summary>
        /// Gets the arguments of the message.
        /// </summary>
        public object[] Arguments { get; }
    }
}
