// Stand-in for an alarm panel device: command line start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Services;

namespace Panel
{
    /// <summary>
    /// Panel [--port 47001] (--map file.cmi [--save] | --type TALROLOR300W)
    ///       [--code 1234] [--installer-code C] [--firmware-code 0000] [--serial 12345 (hex)]
    ///       [--firmware 30187 (hex)] [--ident prodId,prodVer,softModules (hex)]
    ///       [--defaults-unlocked] [--monitor-key K]
    ///       [--osm-port 47010 --osm-analyzer NAME [--osm-password P] [--osm-connector GPRS] [--osm-type Ogi|Horn]]
    /// Lines on standard input while it runs: "heard SERIAL" (a transmitter in range, hex),
    /// "smart SECTIONS" (a smart device in range for pairing), "quit".
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("--"))
                {
                    bool hasValue = i + 1 < args.Length && !args[i + 1].StartsWith("--");
                    options[args[i].Substring(2)] = hasValue ? args[++i] : "true";
                }
            }

            var crcService = new CrcService();
            PanelState state;
            if (options.TryGetValue("map", out string mapFile))
            {
                state = new PanelState(crcService, File.ReadAllBytes(mapFile));
                if (options.ContainsKey("save"))
                {
                    state.MapFile = mapFile;
                }
            }
            else if (options.TryGetValue("type", out string type))
            {
                state = PanelState.NewDevice((DeviceType)Enum.Parse(typeof(DeviceType), type, true), crcService);
            }
            else
            {
                Console.Error.WriteLine("Give --map file.cmi or --type <DeviceType>.");
                return 1;
            }

            if (options.TryGetValue("code", out string code)) state.AdminCode = code;
            if (options.TryGetValue("installer-code", out string installerCode)) state.InstallerCode = installerCode;
            if (options.TryGetValue("firmware-code", out string firmwareCode)) state.FirmwareCode = firmwareCode;
            if (options.TryGetValue("serial", out string serial)) state.SerialNumber = uint.Parse(serial, NumberStyles.HexNumber);
            if (options.TryGetValue("firmware", out string firmware)) state.FirmwareVersion = uint.Parse(firmware, NumberStyles.HexNumber);
            if (options.ContainsKey("defaults-unlocked")) state.DefaultsRestoralLock = false;
            if (options.TryGetValue("ident", out string ident))
            {
                var words = ident.Split(',').Select(w => uint.Parse(w, NumberStyles.HexNumber)).ToArray();
                state.ProdId = words[0];
                state.ProdVer = words[1];
                state.SoftModules = words[2];
            }

            var identified = state.IdentifiedDevice();
            if (identified?.Type != state.Type)
            {
                Console.Error.WriteLine($"Warning: the product words identify {identified?.Type.ToString() ?? "no supported model"}, the map is {state.Type}; give --ident.");
            }

            var server = new PanelServer(state, crcService,
                int.Parse(options.TryGetValue("port", out string port) ? port : "47001"))
            {
                MonitorKey = options.TryGetValue("monitor-key", out string key) ? key : null,
                Log = Console.WriteLine
            };
            server.Start();

            OsmRelayServer relay = null;
            if (options.TryGetValue("osm-port", out string osmPort))
            {
                relay = new OsmRelayServer(state,
                    options.TryGetValue("osm-analyzer", out string analyzer) ? analyzer : string.Empty,
                    options.TryGetValue("osm-password", out string osmPassword) ? osmPassword : null,
                    int.Parse(osmPort))
                {
                    Log = Console.WriteLine
                };
                if (options.TryGetValue("osm-connector", out string connector)) relay.ConnectorName = connector;
                if (options.TryGetValue("osm-type", out string osmType)) relay.DeviceType = (OsmDeviceType)Enum.Parse(typeof(OsmDeviceType), osmType, true);
                relay.Start();
            }

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                lock (state)
                {
                    if (parts[0] == "heard" && parts.Length > 1)
                    {
                        state.TransmittersInRange.Enqueue(uint.Parse(parts[1], NumberStyles.HexNumber));
                    }
                    else if (parts[0] == "smart" && parts.Length > 1)
                    {
                        state.SmartDevicesInRange.Enqueue(parts[1]);
                    }
                }
            }

            if (line == null)
            {
                // No console (started in the background): serve until the process is ended.
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }

            relay?.Stop();
            server.Stop();
            return 0;
        }
    }
}
