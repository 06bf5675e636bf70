/*
 * Flags recording which areas changed.
 */
namespace Application.Core.Models
{
    public class WhatWasChangedModel
    {
        public bool DetectorsGroup { get; set; }
        public bool UsersGroup { get; set; }
        public bool SystemConfiguration { get; set; }
        public bool SmartDevices { get; set; }

        public bool AnythingChanged(bool includeSmartDevices = false)
        {
            // Smart devices count only when asked: with only SmartDevices set, AnythingChanged()
            // is false and AnythingChanged(true) is true.
            var result = DetectorsGroup || UsersGroup || SystemConfiguration;
            if (includeSmartDevices)
                result = result || SmartDevices;

            return result;
        }
    }
}
