/*
 * Identifies what an alert watches: either the tick stream or one named output of an indicator
 * instance. Equality treats all tick sources as the same source and ignores DisplayName.
 * GetHashCode follows the same rule, so equal instances hash alike in hashed collections.
 */
using System;

namespace SolnoTix.Charts.Alerts
{
    public class SignalSourceInfo
    {
        public bool IsTicks { get; set; }
        public Guid IndicatorId { get; set; }
        public string OutputPropertyName { get; set; }

        /// <summary>
        /// Label only; neither Equals nor GetHashCode reads it.
        /// </summary>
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
            // Exact type test, so an instance of a derived type never equals a SignalSourceInfo.
            if (obj.GetType() != typeof(SignalSourceInfo))
            {
                return false;
            }
            return Equals((SignalSourceInfo) obj);
        }

        /// <summary>
        /// Any two tick sources compare equal; indicator sources also compare id and output name.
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
            // When both are ticks, IndicatorId and OutputPropertyName are ignored.
            if (other.IsTicks && IsTicks)
            {
                return true;
            }
            // A tick and an indicator source fail the IsTicks test. Output names use string
            // equality, and two nulls match.
            return other.IsTicks == IsTicks && other.IndicatorId.Equals(IndicatorId) && Equals(other.OutputPropertyName, OutputPropertyName);
        }

        /// <summary>
        /// Uses only the members that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // All tick sources hash alike, matching Equals, which treats them all as equal.
                if (IsTicks)
                {
                    return IsTicks.GetHashCode();
                }
                var result = IsTicks.GetHashCode();
                result = (result * 397) ^ IndicatorId.GetHashCode();
                result = (result*397) ^ (OutputPropertyName != null ? OutputPropertyName.GetHashCode() : 0);
                return result;
            }
        }
    }
}
