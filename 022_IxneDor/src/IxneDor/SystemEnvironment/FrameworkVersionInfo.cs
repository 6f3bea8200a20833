using System;
using System.Xml.Serialization;

namespace IxneDor.SystemEnvironment
{
    /// <summary>
    /// A version of the .NET Framework installed on the machine.
    /// </summary>
    public class FrameworkVersionInfo
    {
        /// <summary>
        /// Gets or sets the version text, as the registry gives it.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets the version as a number; 0.0 when the text is no version.
        /// </summary>
        [XmlIgnore]
        public Version VersionObject
        {
            get
            {
                Version version;
                return System.Version.TryParse((this.Version ?? string.Empty).TrimStart('v'), out version) ? version : new Version(0, 0);
            }
        }

        /// <summary>
        /// Returns the version text.
        /// </summary>
        public override string ToString()
        {
            return this.Version;
        }
    }
}
