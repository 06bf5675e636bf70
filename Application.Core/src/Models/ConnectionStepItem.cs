/*
 * Pairs one connection step with an optional IDevice predicate exposed as Visible. The constructor
 * leaves that predicate null, so any code that calls it must handle null.
 */
using System;
using Application.Core.Domain.Device;
using Application.Core.Utils;

namespace Application.Core.Models
{
    public class ConnectionStepItem
    {
        public UniversalValue Step { get; set; }

        public Func<IDevice, bool> _visible;
        public Func<IDevice, bool> Visible
        {
            get => _visible;
            set => _visible = value;
        }

        public ConnectionStepItem(UniversalValue step)
        {
            Step = step;
            _visible = null;
        }
    }
}
