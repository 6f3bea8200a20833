/*
 * Presents a property marked with OutputAttribute as an IOutput. Line style, colour, name, group,
 * thickness and the display flags come from the attribute. Series holds the IDataSeries read from
 * the given object, or null when that object is null.
 */
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    public class OutputAdapter : SeriesPropertyAdapter<OutputAttribute, IDataSeries>, IOutput {
        #region Implementation of IOutput

        public LineStyle Style {
            get { return Attribute.Style; }
        }

        public OutputColor Color {
            get { return Attribute.Color; }
        }

        public string Name {
            get { return Attribute.Name; }
        }

        public string GroupName {
            get { return Attribute.GroupName; }
        }

        public bool HideInInspect {
            get { return Attribute.HideInInspect; }
        }

        public bool NoGapsOnNaNValues {
            get { return Attribute.NoGapsOnNaNValues; }
        }

        public int Thickness { get { return Attribute.Thickness; } }

        #endregion


        /// <summary>
        /// obj is the algorithm instance, which AlgorithmAdapter passes and may be null.
        /// </summary>
        public OutputAdapter(object obj, PropertyInfo property)
            : base(obj, property) {
        }
    }
}
