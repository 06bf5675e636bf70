/*
 * Reads a 32-bit value as a schedule entry. The top byte holds an enable bit (bit 31) and one bit
 * per weekday, Sunday at bit 30 down to Monday at bit 24. The lower three bytes hold hours,
 * minutes and seconds, each as two-digit BCD. The flag properties set or clear single bits, and
 * Time converts between this layout and a TimeSpan while preserving the top byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
	public abstract class DataParam : DwordParam
	{
		/// <summary>
		/// Covers the whole top byte: the enable bit and all seven day bits together.
		/// </summary>
		const uint EnableAllMask = 0b11111111_00000000_00000000_00000000;
		const uint EnableMask = 0b10000000_00000000_00000000_00000000;
		const uint EnableInSundayMask = 0b01000000_00000000_00000000_00000000;
		const uint EnableInSaturdayMask = 0b00100000_00000000_00000000_00000000;
		const uint EnableInFirdayMask = 0b00010000_00000000_00000000_00000000;
		const uint EnableInThursdayMask = 0b00001000_00000000_00000000_00000000;
		const uint EnableInWensdayMask = 0b00000100_00000000_00000000_00000000;
		const uint EnableInTuesdayMask = 0b00000010_00000000_00000000_00000000;
		const uint EnableInMondayMask = 0b00000001_00000000_00000000_00000000;
		const uint HoursMask = 0b00000000_11111111_00000000_00000000;
		const uint MinutesMask = 0b00000000_00000000_11111111_00000000;
		const uint SecondsMask = 0b00000000_00000000_00000000_11111111;

    	public bool IsEnableAll
    	{
      		get { return (Value & EnableAllMask) != 0; }
      		// Setting true turns on all eight top bits at once, while reading true only means at
      		// least one of them is set.
      		set { Value = (value ? Value | EnableAllMask : Value & ~EnableAllMask); }
    	}

    	public bool IsEnable
    	{
      		get { return (Value & EnableMask) != 0; }
      		set { Value = (value ? Value | EnableMask : Value & ~EnableMask); }
    	}

    	public bool IsEnableInSunday
    	{
      		get { return (Value & EnableInSundayMask) != 0; }
      		set { Value = (value ? Value | EnableInSundayMask : Value & ~EnableInSundayMask); }
    	}

    	public bool IsEnableInSaturday
    	{
      		get { return (Value & EnableInSaturdayMask) != 0; }
      		set { Value = (value ? Value | EnableInSaturdayMask : Value & ~EnableInSaturdayMask); }
    	}

    	public bool IsEnableInFriday
    	{
      		get { return (Value & EnableInFirdayMask) != 0; }
      		set { Value = (value ? Value | EnableInFirdayMask : Value & ~EnableInFirdayMask); }
    	}

    	public bool IsEnableInThursday
    	{
      		get { return (Value & EnableInThursdayMask) != 0; }
      		set { Value = (value ? Value | EnableInThursdayMask : Value & ~EnableInThursdayMask); }
    	}

    	public bool IsEnableInWensday
    	{
      		get { return (Value & EnableInWensdayMask) != 0; }
      		set { Value = (value ? Value | EnableInWensdayMask : Value & ~EnableInWensdayMask); }
    	}

    	public bool IsEnableInTuesday
    	{
      		get { return (Value & EnableInTuesdayMask) != 0; }
      		set { Value = (value ? Value | EnableInTuesdayMask : Value & ~EnableInTuesdayMask); }
    	}

    	public bool IsEnableInMonday
    	{
      		get { return (Value & EnableInMondayMask) != 0; }
      		set { Value = (value ? Value | EnableInMondayMask : Value & ~EnableInMondayMask); }
    	}

    	public TimeSpan Time
    	{
      		get
      		{
      			// Example: Value 0x80123045 has the enable bit set, and hours 0x12 → 12, minutes
      			// 0x30 → 30, seconds 0x45 → 45, giving 12:30:45.
      			var hours = FromBCD((Value & HoursMask) >> 16);
      			var minutes = FromBCD((Value & MinutesMask) >> 8);
      			var seconds = FromBCD(Value & SecondsMask);
      			
      			return new TimeSpan(hours, minutes, seconds);
      		}
      		
      		set
      		{
      			var hours = ToBCD(value.Hours);
      			var minutes = ToBCD(value.Minutes);
      			var seconds = ToBCD(value.Seconds);
      			// Only the top byte of the old Value is kept, and the three time bytes are
      			// rebuilt. TimeSpan.Hours is 0–23, so whole days are dropped.
      			Value = (Value & EnableAllMask) | (hours << 16) | (minutes << 8) | seconds;
      		}
      	}

		protected DataParam(int index) : base (index)
		{
		}
		
		private int FromBCD(uint bcdValue)
        {
            // The low nibble is the units digit and the rest is the tens: 0x59 → 9 + 10 · 5 = 59.
            return (((int)bcdValue) & 0xf) + 10 * (int)(bcdValue >> 4);
        }
        
        private uint ToBCD(int value)
        {
        	// Example: 45 → 5 + (4 << 4) = 0x45.
        	return (uint)value % 10 + (((uint)value / 10) << 4);
        }
	}
}
