/*
 * Groups the timeout and options parameters of one WatchdogType. The constructor picks a default
 * timeout for the type and creates both children by reflection through their (int) constructors.
 * It passes the numeric type value as the timeout's index and as the options' number, and adds the
 * children to Items only when the type is not Unknown.
 */
using System;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams
{
    public abstract class WatchdogSettingsParam<TTimeoutParam, TOptionsParam> : GroupParam 
        where TTimeoutParam : DwordParam
        where TOptionsParam : WatchdogOptionsParam
        {
            public WatchdogType WatchdogType { get; }
            
            public DwordParam Timeout { get; }

            public WatchdogOptionsParam Options { get; }
            
            public uint DefaultTimeout { get; }
            
            public WatchdogSettingsParam(WatchdogType watchdogType)
            {
                this.WatchdogType = watchdogType;
                
                int index = (int) watchdogType;
                int number = (int) watchdogType;
                
                // Gprs gets 90000 and the other listed types get 60000. Any type without a case,
                // such as Unknown, leaves DefaultTimeout at 0. The value is only stored here and
                // is not written into Timeout.
                switch (watchdogType)
                {
                    case WatchdogType.Gsm:
                        DefaultTimeout = 60000;
                        break;
                    case WatchdogType.Gprs:
                        DefaultTimeout = 90000;
                        break;
                    case WatchdogType.Ethernet:
                        DefaultTimeout = 60000;
                        break;
                    case WatchdogType.Wifi:
                        DefaultTimeout = 60000;
                        break;
                }
                    
                Timeout = (TTimeoutParam)Activator.CreateInstance(typeof(TTimeoutParam), index);
                Options = (TOptionsParam)Activator.CreateInstance(typeof(TOptionsParam), number);

                if (WatchdogType != WatchdogType.Unknown)
                {
                    Items.Add(Timeout);
                    Items.Add(Options);
                }
            }
            
        }
}
