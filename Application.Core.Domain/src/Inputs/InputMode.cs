/*
 * Input wiring modes with explicit codes. In each NO/NC pair the NO value is the NC value plus 1:
 * NC 0 and NO 1, EOL_NC 2 and EOL_NO 3, DEOL_NC 6 and DEOL_NO 7. So bit 0 separates NO from NC
 * within these pairs.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Inputs
{
    public enum InputMode
    {
        [Description("NO")]
        NO = 1,
        [Description("NC")]
        NC = 0,
        [Description("EOL_NO")]
        EOL_NO = 3,
        [Description("EOL_NC")]
        EOL_NC = 2,
        [Description("DEOL_NO")]
        DEOL_NO = 7,
        [Description("DEOL_NC")]
        DEOL_NC = 6,
        /// <summary>
        /// 0x40 is 64, well above the other codes.
        /// </summary>
        [Description("Wireless")]
        Wireless = 0x40,
        [Description("TEOL")]
        TEOL = 4,
        AntimaskingAbsoluteNc = 8,
        DeviceIsIgnored = 9,
        RNOO = 11,
        RNCOO = 12,
        RNCOOEOLRDEOL = 13,
        RNCOOEOLRNDEOL = 14,
        RNOOEOLRDEOL = 15,
        RNOOEOLRNDEOL = 16,
        Normal = 17,
        ZoneOutput = 21,
        SMART_DEVICE = 22,
    }
}
