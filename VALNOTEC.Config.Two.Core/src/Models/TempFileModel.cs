/*
 * Holds serialized file bytes and a list of integers, both null until assigned.
 */
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class TempFileModel
    {
        public byte[] SerializedEmiFile { get; set; } = null;

        public List<int> NotSetAcnNumbers { get; set; } = null;
    }
}
