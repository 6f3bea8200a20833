/*
 * Creates algorithm instances by reflection and prepares them for use. A type name is resolved to
 * a Type and checked to implement IAlgorithm, and the type is then instantiated through its
 * parameterless constructor. BuildUp then runs in a fixed order: SetUp with the utility, this
 * factory and the series factory; a fresh series for each writable indicator or trigger series
 * property; ParameterAttribute defaults; and last the caller's property values. Because caller
 * values are applied last, they override the defaults.
 */
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public class AlgorithmFactory : IAlgorithmFactory
    {
        private readonly ISeriesFactory _seriesFactory;

        private readonly IIndicatorLogger _logger;

        private readonly IAllUtility _utility;

        /// <summary>
        /// seriesFactory and utility are required and throw ArgumentNullException when null; logger
        /// is not checked.
        /// </summary>
        public AlgorithmFactory(ISeriesFactory seriesFactory, IIndicatorLogger logger, IAllUtility utility)
        {
            if (seriesFactory == null)
                throw new ArgumentNullException("seriesFactory");

            if (utility == null)
                throw new ArgumentNullException("utility");

            _seriesFactory = seriesFactory;
            _logger = logger;
            _utility = utility;
        }

        /// <summary>
        /// An unresolvable name, for which TypeHelper.GetType returns null, becomes an
        /// ArgumentException rather than a null result.
        /// </summary>
        public IAlgorithm Create(string typeName, IDictionary<string, object> propertyValues)
        {
            Type type = TypeHelper.GetType(typeName);

            if (type == null)
                throw new ArgumentException("Invalid type is specified.");

            return Create(type, propertyValues);
        }

        public IAlgorithm Create(Type type)
        {
            return Create(type, new Dictionary<string, object>());
        }

        /// <summary>
        /// The order matters: SetUp runs before any property is touched, and defaults are written
        /// before the supplied values so the caller's values win, for example Period default 14 but
        /// supplied 20 ends as 20.
        /// </summary>
        private IAlgorithm BuildUp(IAlgorithm algo, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            Type type = algo.GetType();

            algo.SetUp(_utility, this, _seriesFactory);

            SetIndicatorDataSeries(algo, type);

            SetTriggerDataSeries(algo, type);

            SetDefaultParameterValues(algo, type);

            SetPropertyValues(algo, type, propertyValues);

            return algo;
        }

        private IAlgorithm Create(Type type, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // GetInterfaces includes interfaces inherited through base types, so indirect
            // implementations pass too.
            if (!ImplementsInterface(type, typeof(IAlgorithm)))
                throw new ArgumentException("Type needs to implement IIndicator interface.");

            // Activator.CreateInstance needs a public parameterless constructor and throws
            // otherwise.
            var algo = (IAlgorithm) Activator.CreateInstance(type);
            return BuildUp(algo, propertyValues);
        }

        private static bool ImplementsInterface(Type type, Type interfaceType)
        {
            return type.GetInterfaces().Any(p => p == interfaceType);
        }

        /// <summary>
        /// Keys with no public instance property of that name are skipped silently, and a value
        /// whose type the property cannot take makes SetValue throw.
        /// </summary>
        private static void SetPropertyValues(IAlgorithm algo, Type type, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            foreach (var property in propertyValues)
            {
                var prop = type.GetProperty(property.Key, BindingFlags.Public | BindingFlags.Instance);
                
                if (prop != null)
                    prop.SetValue(algo, property.Value, null);
            }
        }

        /// <summary>
        /// Only the first ParameterAttribute of each property is read, and a null DefaultValue
        /// leaves the property's current value as it is.
        /// </summary>
        private static void SetDefaultParameterValues(IAlgorithm algo, IReflect type)
        {
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(
                item => item.GetCustomAttributes(typeof(ParameterAttribute), true).Any()).ToArray();

            foreach (PropertyInfo p in properties)
            {
                var att = (ParameterAttribute) p.GetCustomAttributes(typeof(ParameterAttribute), true).First();
                if (att.DefaultValue != null)
                    p.SetValue(algo, att.DefaultValue, null);
            }
        }

        /// <summary>
        /// The property type must equal IIndicatorDataSeries exactly, and each matching writable
        /// property receives its own new series created for this algorithm.
        /// </summary>
        private void SetIndicatorDataSeries(IAlgorithm algo, IReflect type)
        {
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(
                item => item.PropertyType == typeof(IIndicatorDataSeries) && item.CanWrite).ToArray();

            Array.ForEach(properties, p => p.SetValue(algo, _seriesFactory.CreateIndicatorDataSeries(algo), null));
        }

        /// <summary>
        /// Same as the indicator series step, but for properties typed exactly as
        /// ITriggerDataSeries.
        /// </summary>
        private void SetTriggerDataSeries(IAlgorithm algo, Type type)
        {
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(
                item => item.PropertyType == typeof(ITriggerDataSeries) && item.CanWrite).ToArray();

            Array.ForEach(properties, p => p.SetValue(algo, _seriesFactory.CreateTriggerDataSeries(algo), null));
        }
    }
}
