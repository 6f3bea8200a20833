/*
 * Pairs a ResourceManager with a list of resource names, taken either from a given list or from
 * the public properties of a type.
 */
namespace GALVENO.Services.Branding
{
    using System;
    using System.Linq;
    using System.Resources;

    public class SystemWorkspacesInfo
    {
        public ResourceManager Manager { get; }
        public String[] Names { get; }

        public SystemWorkspacesInfo(ResourceManager manager, Type type)
        {
            Manager = manager;
            Names = GetNames(type);
        }

        internal SystemWorkspacesInfo(ResourceManager manager, String[] names)
        {
            Manager = manager;
            Names = names;
        }

        /// <summary>
        /// Gives every public property name of the type except Culture and ResourceManager; Except
        /// also drops any duplicate names.
        /// </summary>
        private static string[] GetNames(Type managerType)
        {
            return managerType
                .GetProperties()
                .Select(e => e.Name)
                .Except(new[] { "Culture", "ResourceManager" })
                .ToArray();
        }
    }
}
