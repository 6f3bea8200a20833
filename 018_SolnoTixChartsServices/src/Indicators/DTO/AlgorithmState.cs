/*
 * Serializable snapshot of an algorithm instance: its id, type name and parameter name/value pairs
 * taken from an adapter. Both constructors are protected, so instances come only through
 * subclasses. The adapter constructor builds a new ParameterState array from the adapter's
 * parameters. TypeName and Parameters start as an empty string and an empty array, and their
 * setters reject null, so neither ever reads as null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;


using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.DTO
{
    [Serializable]
    public class AlgorithmState
    {
        private string _typeName = string.Empty;
        private ParameterState[] _parameters = new ParameterState[0];

        protected AlgorithmState()
        {
        }

        protected AlgorithmState(IAlgorithmAdapter adapter)
        {
            InstanceId = adapter.Id;
            TypeName = adapter.TypeName;
            Parameters = adapter.Parameters.Select(item => new ParameterState
            {
                PropertyName = item.PropertyName,
                Value = item.Value
            }).ToArray();
        }

        public Guid InstanceId { get; set; }

        public String TypeName
        {
            get
            {
                return _typeName;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                _typeName = value;
            }
        }

        public ParameterState[] Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                _parameters = value;
            }
        }
    }
}
