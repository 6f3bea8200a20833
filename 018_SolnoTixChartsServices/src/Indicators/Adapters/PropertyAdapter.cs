/*
 * Base classes that tie a reflected property to its attribute of type TAttribute. PropertyAdapter
 * stores the property, its name and the attribute found on it, searching inherited attributes too.
 * SeriesPropertyAdapter also reads the property's value from an object once, at construction, and
 * casts it to TSeries.
 */
using System;
using System.Reflection;
using IxneDor.Helpers;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    [Serializable]
    public abstract class PropertyAdapter<TAttribute> where TAttribute : class
    {
        public string PropertyName { get; private set; }

        protected readonly PropertyInfo Property;
        protected readonly TAttribute Attribute;

        protected PropertyAdapter(PropertyInfo property)
        {
            // The property is required because its name and attribute are read straight away.
            if (property == null) throw new ArgumentNullException("property");

            Property = property;
            PropertyName = property.Name;
            Attribute = property.GetAttribute<TAttribute>(true);
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }

    [Serializable]
    public abstract class SeriesPropertyAdapter<TAttribute, TSeries> : PropertyAdapter<TAttribute>
        where TAttribute : class
        where TSeries : class
    {
        public TSeries Series { get; private set; }

        protected SeriesPropertyAdapter(object obj, PropertyInfo property)
            : base(property)
        {
            // A null object leaves Series null; the type-only adapters use this.
            if (obj != null)
            {
                // A null property value casts to null, while a non-null value of another type
                // throws InvalidCastException.
                Series = (TSeries)property.GetValue(obj, null);
            }
        }
    }
}
