/*
 * Chooses the observable type for a smart tag from its wireless device: a Stag30SmartTag device
 * gets the Stag30SmartTagObservable subclass, and any other device gets the plain
 * SmartTagObservable.
 */
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices.SmartTags.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartTagObservableFactory
    {
        public static SmartTagObservable GetSmartTagObservable(ICollection<IUser> users, ISmartTag smartTag)
        {
            SmartTagObservable result = null;

            // A null WirelessDevice fails this type test and yields the plain observable.
            if (smartTag.WirelessDevice is Stag30SmartTag)
            {
                result = new Stag30SmartTagObservable(users, smartTag);
            }
            else
            {
                result = new SmartTagObservable(users, smartTag);
            }

            return result;
        }
    }
}
