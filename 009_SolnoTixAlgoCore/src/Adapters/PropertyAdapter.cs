/*
 * Base for adapters that pair a reflected property with its TAttribute attribute, capturing both
 * and the property name once at construction.
 */
using System;
using System.Reflection;
using IxneDor.Helpers;

namespace SolnoTix.Algo.Core.Adapters
{
    [Serializable]
    public abstract class PropertyAdapter<TAttribute> where TAttribute: class
    {
         protected readonly PropertyInfo Property;
        protected readonly TAttribute Attribute;

        public string PropertyName { get; private set; }

        /// <summary>
        /// Throws on a null property; ToString later returns the name captured here.
        /// </summary>
        protected PropertyAdapter(PropertyInfo property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            Property = property;
            PropertyName = property.Name;
            Attribute = property.GetAttribute<TAttribute>(true);
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }
}
