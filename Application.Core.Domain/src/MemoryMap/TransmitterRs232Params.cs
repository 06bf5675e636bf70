/*
 * Three RS-232 settings are byte parameters bound to the fixed indices 1, 2 and 3. Parity and flow
 * control also expose their stored byte as an enum.
 */
using System.ComponentModel;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
	public class TransmitterRs232StopBit : ByteParam
	{
		public TransmitterRs232StopBit()
			: base(1)
		{ }
	}

	public class TransmitterRs232Parity : ByteParam
	{
		public enum ParityType
		{
			[Description("None")]
			None = 0,

			[Description("Even")]
			Even = 1,

			[Description("Odd")]
			Odd = 2,

			[Description("Mark")]
			Mark = 3,

			[Description("Space")]
			Space = 4
		}

		public ParityType Parity
		{
			// The cast does not check the range, so a stored byte such as 7 gives an undefined
			// ParityType instead of an error.
			get => (ParityType) Value;
			set => Value = (byte) value;
		}

		public TransmitterRs232Parity()
			: base(2)
		{ }
	}

	public class TransmitterRs232FlowControl : ByteParam
	{
		public enum FlowControlType
		{
			[Description("None")]
			None = 0,

			[Description("Rts")]
			Rts = 1,

			[Description("Cts")]
			Cts = 2,

			[Description("RtsCts")]
			RtsCts = 3
		}

		public FlowControlType FlowControl
		{
			// The same unchecked cast applies here, so any byte above 3 gives an undefined
			// FlowControlType.
			get => (FlowControlType) Value;
			set => Value = (byte) value;
		}

		public TransmitterRs232FlowControl()
			: base(3)
		{ }
	}
}
