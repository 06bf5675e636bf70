/*
 * Fixed memory layout: the primary config choice sits at offset 0, its backup at 256 and the first
 * config from 512, and 0xFF is the byte value of empty memory.
 */
namespace Application.Core.Domain.MemoryMap
{
	public class MemoryMap
	{
		public static readonly byte MemoryEmptyValue = 0xFF;
		public static readonly uint PrimaryConfigChoiceOffset = 0;
		public static readonly uint BackupConfigChoiceOffset = 256;
		public static readonly uint FirstConfigOffset = 512;

		public ConfigChoice PrimaryConfigChoice { get; set; }

		public ConfigChoice BackupConfigChoice { get; set; }

		public Config FirstConfig { get; set; }

		public Config SecondConfig { get; set; }
	}
}
