/*
 * Represents a duration as a number plus a unit, from milliseconds to days. Durations compare by
 * their length in milliseconds, so 60 seconds equals 1 minute. Units convert one step at a time,
 * either in place with ToTimeType or on a copy with AsTimeType. Equality with a TimeElement picks
 * a unit from the element's name, converts to that unit and asks TimeElementFactory for the
 * matching element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Factories;
using Application.Core.Utils;
using System.ComponentModel;

namespace Application.Core.Models
{
    public class TimeValue : IEquatable<TimeValue>, IEquatable<TimeElement>
    {
        /// <summary>
        /// Ordered from the smallest unit to the largest; ValueInMS and ToTimeType rely on this
        /// order.
        /// </summary>
        public enum TimeType
        {
            [Description("UnitMilisecond")]
            MS,
            [Description("UnitSecond")]
            SEC,
            [Description("UnitMinute")]
            MIN,
            [Description("UnitHour")]
            HOUR,
            [Description("UnitDay")]
            DAY
        }

        public double Value { get; set; }
        public TimeType Type { get; set; }
        public double ValueInMS
        {
            get
            {
                // Each unit from SEC upward multiplies by its own factor on top of the ones below.
                // So 2 HOUR gives 2 × 1000 × 60 × 60 = 7,200,000, and 1 DAY gives 86,400,000.
                double result = Value;
                if (Type >= TimeType.SEC) result *= 1000;
                if (Type >= TimeType.MIN) result *= 60;
                if (Type >= TimeType.HOUR) result *= 60;
                if (Type >= TimeType.DAY) result *= 24;
                return result;
            }
        }

        public TimeValue(TimeType type, double value)
        {
            Type = type;
            Value = value;
        }

        /// <summary>
        /// Hash of the duration in milliseconds, matching equality by value.
        /// </summary>
        public override int GetHashCode()
        {
            return ValueInMS.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Value} {Functions.EnumDescriptionToString(Type)}";
        }

        public override bool Equals(object other)
        {
            // Anything that is not a TimeValue, null included, falls to reference equality and is
            // therefore unequal.
            if (other is TimeValue timeValue)
                return Equals(timeValue);
            return base.Equals(other);
        }

        public bool Equals(TimeValue other)
        {
            // The unit does not matter: 90 SEC and 1.5 MIN both give 90,000 ms and are equal.
            return this.ValueInMS.Equals(other.ValueInMS);
        }

        public bool Equals(TimeElement other)
        {
            // Enum.GetName gives null for a value with no name, and StartsWith on that null throws
            // NullReferenceException.
            string otherName = Enum.GetName(typeof(TimeElement), other);
            TimeValue timeValue = this;

            // A name with none of these prefixes keeps this value's own unit. AsTimeType never
            // changes this instance.
            if (otherName.StartsWith("MS_"))
            {
                timeValue = AsTimeType(TimeType.MS);
            }
            else if (otherName.StartsWith("SEC_"))
            {
                timeValue = AsTimeType(TimeType.SEC);
            }
            else if (otherName.StartsWith("MIN_"))
            {
                timeValue = AsTimeType(TimeType.MIN);
            }
            else if (otherName.StartsWith("HOUR_"))
            {
                timeValue = AsTimeType(TimeType.HOUR);
            }
            else if (otherName.StartsWith("DAY_"))
            {
                timeValue = AsTimeType(TimeType.DAY);
            }

            // Equal only when the element the factory returns for the converted value is other
            // itself.
            return TimeElementFactory.GetTimeElement(timeValue) == other;
        }

        /// <summary>
        /// Every preset that has a duration, shortest first, as combo box items. The zero-length
        /// choices (inactive, always, custom...) and the alarm-memory marker are left out.
        /// </summary>
        public static List<object> AllTimeElementsSortedByValueInMilliseconds()
        {
            return TimeElementFactory.TimeValues
                .Where(e => e.Value.ValueInMS > 0 && e.Key != TimeElement.MEMORY)
                .OrderBy(e => e.Value.ValueInMS)
                .Select(e => (object)e.Key)
                .ToList();
        }

        /// <summary>
        /// Compares by milliseconds; two nulls are equal, null and a value are not.
        /// </summary>
        public static bool operator ==(TimeValue elem1, TimeValue elem2)
        {
            if (elem1 is null || elem2 is null) return elem1 is null && elem2 is null;
            var v1 = elem1.ValueInMS;
            var v2 = elem2.ValueInMS;

            return v1 == v2;
        }

        public static bool operator !=(TimeValue elem1, TimeValue elem2)
        {
            // Same null rule as ==, inverted: null against a value is unequal, and two nulls are
            // not.
            if (elem1 is null || elem2 is null) return !(elem1 is null && elem2 is null);
            var v1 = elem1.ValueInMS;
            var v2 = elem2.ValueInMS;

            return !(v1 == v2);
        }

        public static bool operator >(TimeValue elem1, TimeValue elem2)
        {
            // Unlike == and !=, this operator and < do not handle null; both operands must be
            // non-null.
            var v1 = elem1.ValueInMS;
            var v2 = elem2.ValueInMS;

            return v1 > v2;
        }

        public static bool operator <(TimeValue elem1, TimeValue elem2)
        {
            var v1 = elem1.ValueInMS;
            var v2 = elem2.ValueInMS;

            return v1 < v2;
        }

        public TimeValue AsTimeType(TimeType newTimeType)
        {
            // The same unit returns this instance itself, not a copy, so changing the result
            // changes the original.
            if (newTimeType == Type) return this;

            var result = new TimeValue(Type, Value);

            result.ToTimeType(newTimeType);

            return result;
        }

        public void ToTimeType(TimeType newTimeType)
        {
            // Walks one unit per step until Type reaches the target; 1 DAY down to MS goes through
            // 24 HOUR, 1440 MIN, 86,400 SEC and 86,400,000 MS. An equal unit does nothing.
            if (newTimeType > Type)
            {
                while (Type != newTimeType) ToUpperTimeType();

                return;
            }

            if (newTimeType < Type)
            {
                while (Type != newTimeType) ToLowerTimeType();

                return;
            }
        }

        public void ToLowerTimeType()
        {
            // MS has no smaller unit, so it is left unchanged.
            switch (Type)
            {
                case TimeType.SEC:
                    Type = TimeType.MS;
                    Value *= 1000;
                    break;
                case TimeType.MIN:
                    Type = TimeType.SEC;
                    Value *= 60;
                    break;
                case TimeType.HOUR:
                    Type = TimeType.MIN;
                    Value *= 60;
                    break;
                case TimeType.DAY:
                    Type = TimeType.HOUR;
                    Value *= 24;
                    break;
            }
        }

        public void ToUpperTimeType()
        {
            // Division can produce fractions: 90 SEC becomes 1.5 MIN. DAY has no larger unit and
            // is left unchanged.
            switch (Type)
            {
                case TimeType.MS:
                    Type = TimeType.SEC;
                    Value /= 1000;
                    break;
                case TimeType.SEC:
                    Type = TimeType.MIN;
                    Value /= 60;
                    break;
                case TimeType.MIN:
                    Type = TimeType.HOUR;
                    Value /= 60;
                    break;
                case TimeType.HOUR:
                    Type = TimeType.DAY;
                    Value /= 24;
                    break;
            }
        }
    }
}
