/*
 * Holds the settings of one chart alert, where a null nullable field means the user has not chosen
 * that value, and remembers the last value seen from the signal it watches. Both constructors end
 * in RestoreDefault, so a new instance starts in the state IsDefault reports as default. IsDefault
 * and HasCustomProperties then measure how far the fields have moved from that state. Assigning
 * SignalSource clears PrevValue.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace SolnoTix.Charts.Alerts
{
    public class AlertInfo 
    {
        /// <summary>
        /// RestoreDefault assigns this condition and IsDefault compares against it, so changing it
        /// moves both together.
        /// </summary>
        private const AlertCondition DefaultCondition = AlertCondition.CrossesLevel;

        private SignalSourceInfo _signalSource;

        public bool? IsEnabled { get; set; }
        public AlertRecurrency? Recurrency { get; set; }
        public AlertCondition Condition { get; set; }
        public AlertCondition[] SupportedConditions { get; set; }
        public string SoundName { get; set; }
        public string Comment { get; set; }
        public bool IsTriggered { get; set; }

        /// <summary>
        /// True only in the state RestoreDefault produces; SupportedConditions, SignalSource and
        /// PrevValue are not checked. An empty Comment counts as default, as a null one does.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                if (IsEnabled.HasValue)
                {
                    return false;
                }
                if (Recurrency.HasValue)
                {
                    return false;
                }
                if (Condition != DefaultCondition)
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(SoundName))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(Comment))
                {
                    return false;
                }

                return IsTriggered == false;
            }
        }

        public SignalSourceInfo SignalSource
        {
            get { return _signalSource; }
            set
            {
                _signalSource = value;
                // Clearing here means no value read from the former source outlives the change of
                // source.
                PrevValue = null;
            }
        }

        public AlertInfo(): this(GetAllConditions())
        {
        }

        /// <summary>
        /// Throws on null; an empty array is accepted as given.
        /// </summary>
        public AlertInfo(AlertCondition[] supportedConditions)
        {
            if (supportedConditions == null)
            {
                throw new ArgumentNullException("supportedConditions");
            }

            SupportedConditions = supportedConditions;

            RestoreDefault();
        }

        public void RestoreDefault()
        {
            Condition = DefaultCondition;
            IsTriggered = false;
            Recurrency = null;
            IsEnabled = null;
            SoundName = null;
            Comment = string.Empty;
        }

        /// <summary>
        /// Narrower than IsDefault: Condition, Comment and IsTriggered are not counted here.
        /// </summary>
        public bool HasCustomProperties()
        {
            return IsEnabled.HasValue || Recurrency.HasValue || !string.IsNullOrEmpty(SoundName);
        }

        /// <summary>
        /// Not serialized, so after loading it is null until set again.
        /// </summary>
        [XmlIgnore]
        public decimal? PrevValue { get; set; }

        /// <summary>
        /// Returns every AlertCondition value, so the parameterless constructor supports all
        /// conditions.
        /// </summary>
        private static AlertCondition[] GetAllConditions()
        {
            return Enum.GetValues(typeof(AlertCondition)).Cast<AlertCondition>().Select(item => item).ToArray();
        }
    }
}
