/*
 * Abstract base that adds the target Z-Wave node, held as a byte from 0 to 255.
 */
namespace Application.Core.Tcl.Domain.Actions.Types.ZWaveAction
{
    public abstract class ZWaveAction : Action
    {
        public byte Node { get; set; }
    }
}
