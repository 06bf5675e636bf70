/*
 * Packs watchdog options into a 32-bit value: bit 31 requests a submodule reset and bit 30 a
 * device reset. Bit n marks output n for activation, and bit 8 + n marks it for immediate
 * activation.
 */
using System;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
	public abstract class WatchdogOptionsParam : DwordParam, IBlockedIndexesParam
	{
		public readonly uint SubmoduleResetMask = 0b10000000_00000000_00000000_00000000;
		public readonly uint DeviceResetMask    = 0b01000000_00000000_00000000_00000000;
    	
    	public bool IsSubmoduleReset
        {
            get { return GetMask(SubmoduleResetMask); }
            set { SetMask(SubmoduleResetMask, value); }
        }
        
        public bool IsDeviceReset
        {
            get { return GetMask(DeviceResetMask); }
            set { SetMask(DeviceResetMask, value); }
        }

		public abstract MemoryBlock[] MemoryBlocks { get; }

		public bool GetActivateOutput(int outputId)
		{
			return GetMask((uint)(1 << outputId));
        }

        public void SetActivateOutput(int outputId, bool set)
		{
			SetMask((uint)(1 << outputId), set);
        }
        
        public bool GetImmediatelyActivateOutput(int outputId)
		{
			return GetMask((uint)(256 << outputId));
        }

        public void SetImmediatelyActivateOutput(int outputId, bool set)
		{
			SetMask((uint)(256 << outputId), set);
        }

		public WatchdogOptionsParam(int number) : base (-1)
		{
			// The index is looked up from the subclass's MemoryBlocks, which is read here inside
			// the base constructor before any subclass constructor body has run. An unknown number
			// logs an error and leaves Index at −1.
			Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
			Value = 0;
		}
	}
}
