/*
 * Adds to a property adapter the value of that property, read once from an instance and cast to
 * TSeries; with no instance, Series stays null.
 */
using System;
using System.Reflection;

namespace SolnoTix.Algo.Core.Adapters
{
    [Serializable]
    public abstract class SeriesPropertyAdapter<TAttribute, TSeries> : PropertyAdapter<TAttribute>
        where TAttribute : class
        where TSeries: class
    {
        public TSeries Series { get; private set; }

        protected SeriesPropertyAdapter(object obj, PropertyInfo property)
            : base(property)
        {
            if (obj != null)
            {
                Series = (TSeries)property.GetValue(obj, null);
            }
        }
    }
}
