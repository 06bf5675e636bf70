using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    /// <summary>
    /// Slot 61 is also the base slot of TalrolorEmergencyButtonFire. Only bit 0 is used here.
    /// </summary>
    public class TalrolorRestrictions : ParamTypes.DwordParam
    {
        readonly uint AllowUsersRemoteManagementMask = 0x1;

        public bool IsAllowUsersRemoteManagement
        {
            get => (Value & AllowUsersRemoteManagementMask) != 0;
            set => Value = value ? (Value | AllowUsersRemoteManagementMask) : (Value & ~AllowUsersRemoteManagementMask);
        }

        public TalrolorRestrictions()
            : base(61)
        {
        }
    }
}
