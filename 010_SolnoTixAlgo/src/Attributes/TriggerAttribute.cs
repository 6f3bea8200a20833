/*
 * Property attribute that names a trigger. The name is required, and a null name throws
 * ArgumentNullException when the attribute is built.
 */
using System;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TriggerAttribute : Attribute 
    {
        public string Name
        {
            get;
            private set;
        }

        public TriggerAttribute(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;
        }
    }
}
