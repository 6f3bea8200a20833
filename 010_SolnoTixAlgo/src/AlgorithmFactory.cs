/*
 * Creates algorithm instances by reflection and prepares them before they are returned. A type,
 * given directly or resolved from its name, is checked for the IAlgorithm interface and built with
 * its parameterless constructor. BuildUp then calls the algorithm's SetUp with the shared utility,
 * this factory and the series factory, fills writable indicator and trigger series properties with
 * fresh series, applies Parameter attribute defaults, and finally writes caller-supplied values by
 * property name. Because supplied values are written last, they override the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Algo
{
    public class AlgorithmFactory : SolnoTix.Algo.Interfaces.IAlgorithmFactory
    {
        /// <summary>
        /// Both dependencies are kept for the factory's lifetime and handed to every algorithm it
        /// builds, so all algorithms from one factory share the same utility and series factory.
        /// </summary>
        public AlgorithmFactory(Interfaces.ISeriesFactory seriesFactory, Interfaces.IAllUtility utility)
        {
            _seriesFactory = seriesFactory;
            _utility = utility;
        }

        public Interfaces.IAlgorithm Create(string typeName, IDictionary<string, object> propertyValues)
        {
            // A null result from the name lookup is turned into an ArgumentException here, before
            // it can reach the null check in the private Create.
            var type = IxneDor.Helpers.TypeHelper.GetType(typeName);
            if (type == null)
                throw new ArgumentException("Invalid type is specified.");

            return Create(type, propertyValues);
        }

        public Interfaces.IAlgorithm Create(Type type)
        {
            return Create(type, new Dictionary<string, object>());
        }

        private Interfaces.IAlgorithm BuildUp(Interfaces.IAlgorithm algo, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            // SetUp runs before any property is assigned, so a property setter that uses the
            // utility or the factories finds them already set.
            algo.SetUp(_utility, this, _seriesFactory);
            var type = algo.GetType();

            SetIndicatorDataSeries(algo, type);
            SetTriggerDataSeries(algo, type);
            SetDefaultParameterValues(algo, type);
            SetPropertyValues(algo, type, propertyValues);
            return algo;
        }

        private Interfaces.IAlgorithm Create(Type type, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            if (type == null) throw new ArgumentNullException("type");

            // The interface list is compared for exact equality with IAlgorithm.
            // Activator.CreateInstance then needs a public parameterless constructor and throws
            // otherwise.
            if (!ImplementsInterface(type, typeof(Interfaces.IAlgorithm)))
                throw new ArgumentException("Type needs to implement IIndicator interface.");

            var indicator = (Interfaces.IAlgorithm)Activator.CreateInstance(type);
            return BuildUp(indicator, propertyValues);
        }


        private static bool ImplementsInterface(Type type, Type interfaceType)
        {
            return type.GetInterfaces().Any(p => p == interfaceType);
        }

        private static void SetPropertyValues(Interfaces.IAlgorithm algo, Type type, IEnumerable<KeyValuePair<string, object>> propertyValues)
        {
            foreach (var keyValue in propertyValues)
            {
                // Keys that match no public instance property are skipped silently. A value whose
                // type does not fit the property makes SetValue throw.
                var info = type.GetProperty(keyValue.Key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (info != null)
                {
                    info.SetValue(algo, keyValue.Value, null);
                }
            }
        }

        private static void SetDefaultParameterValues(Interfaces.IAlgorithm algo, System.Reflection.IReflect type)
        {
            foreach (var p in type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(item => item.GetCustomAttributes(typeof(Attributes.ParameterAttribute), true).Any()).ToArray())
            {
                // Only the first Parameter attribute is read, including one inherited from a base
                // declaration. A null DefaultValue leaves the property as the constructor set it.
                var attr = (Attributes.ParameterAttribute)p.GetCustomAttributes(typeof(Attributes.ParameterAttribute), true).First();
                if (attr.DefaultValue != null)
                    p.SetValue(algo, attr.DefaultValue, null);
            }
        }

        private void SetIndicatorDataSeries(Interfaces.IAlgorithm algo, System.Reflection.IReflect type)
        {
            // Each matching property gets its own new series. Only properties declared exactly as
            // IIndicatorDataSeries and having a setter qualify, so a property typed as another
            // interface is left unset.
            Array.ForEach(type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                   .Where(item => (item.PropertyType == typeof(SolnoTix.Algo.Interfaces.IIndicatorDataSeries)) && item.CanWrite).ToArray(),
                p => p.SetValue(algo, _seriesFactory.CreateIndicatorDataSeries(algo), null));
        }
        private void SetTriggerDataSeries(Interfaces.IAlgorithm algo, Type type)
        {
            Array.ForEach(type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                   .Where(item => (item.PropertyType == typeof(Interfaces.ITriggerDataSeries)) && item.CanWrite).ToArray(),
                p => p.SetValue(algo, _seriesFactory.CreateTriggerDataSeries(algo), null));
        }

        private readonly Interfaces.ISeriesFactory _seriesFactory;
        private readonly Interfaces.IAllUtility _utility;
    }
}
