using System;

namespace SolnoTix.Charts.Alerts
{
    /// <summary>
    /// Identifies where an alert reads its values: ticks, or a named output of an indicator.
    /// </summary>
    public class SignalSourceInfo
    {
        public bool IsTicks { get; set; }
        public Guid IndicatorId { get; set; }
        public string OutputPropertyName { get; set; }

        public string DisplayName { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(SignalSourceInfo))
            {
                return false;
            }
            return Equals((SignalSourceInfo) obj);
        }

        /// <summary>
        /// Any two with equal IsTicks compare equal, before id and output name are checked.
        /// </summary>
        public bool Equals(SignalSourceInfo other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other.IsTicks.Equals(IsTicks))
            {
                return true;
            }
            return other.IndicatorId.Equals(IndicatorId) && Equals(other.OutputPropertyName, OutputPropertyName);
        }

        /// <summary>
        /// Includes DisplayName, which Equals ignores.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = IsTicks.GetHashCode();
                result = (result * 397) ^ IndicatorId.GetHashCode();
                result = (result*397) ^ (OutputPropertyName != null ? OutputPropertyName.GetHashCode() : 0);
                result = (result*397) ^ (DisplayName != null ? DisplayName.GetHashCode() : 0);
                return result;
            }
        }
    }
}
