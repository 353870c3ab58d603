// Stand-in for the TAP-Windows installer (tap-windows.exe /S, also built as tap-windows_10.exe), which
// 005_TAPsetup starts to install the TAP driver and its first adapter. It writes the adapter into the
// registry (under Mono: the store that MONO_REGISTRY_PATH names) exactly where TAPsetup reads it.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

class TapWindows
{
    const string GUID_NetworkAdapter = "{4D36E972-E325-11CE-BFC1-08002BE10318}";

    static int Main(string[] args)
    {
        if (args.Length != 1 || args[0] != "/S")
        {
            Console.WriteLine("usage: tap-windows.exe /S");
            return 1;
        }
        using (RegistryKey adapters = Registry.LocalMachine.CreateSubKey(@"SYSTEM\ControlSet001\Control\Class\" + GUID_NetworkAdapter))
        using (RegistryKey connections = Registry.LocalMachine.CreateSubKey(@"SYSTEM\ControlSet001\Control\Network\" + GUID_NetworkAdapter))
        {
            // The driver brings its first adapter; when a tap0901 adapter exists the driver is
            // already installed, and TAPsetup adds the next adapter with tapinstall.
            var adapterKeys = new HashSet<string>(adapters.GetSubKeyNames(), StringComparer.OrdinalIgnoreCase);
            foreach (string sAdapter in adapterKeys)
            {
                using (RegistryKey adapter = adapters.OpenSubKey(sAdapter))
                {
                    if ((string)adapter.GetValue("ComponentId") == "tap0901")
                    {
                        Console.WriteLine("TAP-Windows driver already installed");
                        return 0;
                    }
                }
            }

            var names = new HashSet<string>();
            foreach (string id in connections.GetSubKeyNames())
            {
                using (RegistryKey connection = connections.OpenSubKey(id + @"\Connection"))
                {
                    if (connection != null)
                        names.Add((string)connection.GetValue("Name"));
                }
            }

            int n = 0;
            while (adapterKeys.Contains(n.ToString("D4")))
                n++;
            string netCfgInstanceId = Guid.NewGuid().ToString("B").ToUpperInvariant();
            using (RegistryKey adapter = adapters.CreateSubKey(n.ToString("D4")))
            {
                adapter.SetValue("ComponentId", "tap0901");
                adapter.SetValue("NetCfgInstanceId", netCfgInstanceId);
            }

            int m = 1;
            while (names.Contains("Ethernet " + m))
                m++;
            using (RegistryKey connection = connections.CreateSubKey(netCfgInstanceId + @"\Connection"))
            {
                connection.SetValue("Name", "Ethernet " + m);
            }
            Console.WriteLine("Installed TAP adapter " + n.ToString("D4") + ", connection 'Ethernet " + m + "'");
        }
        return 0;
    }
}
