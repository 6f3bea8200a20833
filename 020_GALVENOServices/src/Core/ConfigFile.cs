/*
 * Looks up appSettings values by key; an absent key yields null.
 */
using System.Configuration;

namespace GALVENO.Services.Core
{
    public class ConfigFile : IConfigFile
    {
        public string this[string key]
        {
            get
            {
                return ConfigurationManager.AppSettings[key];
            }
        }
    }
}
