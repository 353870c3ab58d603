/*
 * Installs a TAP network adapter and gives its connection the name passed as the single argument.
 * Main takes a snapshot of the TAP adapters by scanning the registry's network-adapter class key
 * for the tap0901 component id, and exits with success if one of them already has the target name.
 * Otherwise it runs a silent installer chosen by OS major version, and adds one more adapter with
 * tapinstall when TAP adapters already existed. It then rescans and requires exactly one new
 * adapter subkey. That adapter's connection name is read from the registry and changed through
 * netsh, and each failing stage returns its own exit code from 1 to 7.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;


namespace TAPsetup
{
    class Program
    {
        /// <summary>
        /// Network adapter setup class GUID, used under both the Class branch (per-adapter driver
        /// keys) and the Network branch (per-connection keys).
        /// </summary>
        private const string GUID_NetworkAdapter = "{4D36E972-E325-11CE-BFC1-08002BE10318}";
        private const string DRIVERNAME = "tap0901";

        // returns a dictionary where key: xxx_NetCfgInstanceId, value: sName
        static Dictionary<string, string> GetAllTapInterfaces()
        {
            Dictionary<string, string> myNetworks = new Dictionary<string, string>();

            // Reads ControlSet001 directly; each subkey here is one adapter instance, and its
            // subkey name becomes the dictionary key that Main later diffs against a second scan.
            using (RegistryKey nkAdapters = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Control\Class\" + GUID_NetworkAdapter))
            {
                foreach (String sAdapter in nkAdapters.GetSubKeyNames())
                {
                    // A subkey that cannot be opened or read is skipped so that one bad entry does
                    // not abort the whole scan.
                    try
                    {
                        using (var nkAdapterDetails = nkAdapters.OpenSubKey(sAdapter))
                        {
                            // A missing ComponentId casts to null and simply fails to match.
                            if ((string)nkAdapterDetails.GetValue("ComponentId") == DRIVERNAME)
                            {
                                myNetworks[sAdapter] = (string)nkAdapterDetails.GetValue("NetCfgInstanceId");
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Key was not an adapter key or was not in the correct format.
                    }

                }
            }

            Console.WriteLine(string.Format("Found {0} TAP network interfaces", myNetworks.Count));
            return myNetworks;
        }

        // returns the name of a network interface from it's NetCfgInstanceId
        static String GetNetworkName(string netCfgInstanceId)
        {
            // For an instance id {X}, the name is read from the Name value under
            // Network\{4D36E972-...}\{X}\Connection.
            string sConnectionKey = @"SYSTEM\ControlSet001\Control\Network\" + GUID_NetworkAdapter + @"\" + netCfgInstanceId + @"\Connection";
            string name = null;
            // Any failure, such as a missing Connection key, leaves name null; Main treats null as
            // "no match" in the duplicate check and as error 6 for the new adapter.
            try
            {
                using (RegistryKey nkAdapterKey = Registry.LocalMachine.OpenSubKey(sConnectionKey))
                {
                    name = (string)nkAdapterKey.GetValue("Name");
                }
            }
            catch (Exception)
            {
            }
            return name;
        }

        static Boolean RenameNetwork(string oldName, string newName)
        {
            Console.WriteLine(string.Format("Renaming network interface from '{0}' to '{1}' ...", oldName, newName));
            // Both names are wrapped in double quotes in the netsh arguments, so an embedded quote
            // would split the argument; null is treated as empty for this check.
            if ((oldName ?? string.Empty).IndexOf('"') >= 0 || (newName ?? string.Empty).IndexOf('"') >= 0)
            {
                Console.WriteLine("ERROR: network name must not contain quotes");
                return false;
            }
            return RunCommand("netsh", string.Format("interface set interface name=\"{0}\" newname=\"{1}\"", oldName, newName), 0);
        }

        /// <summary>
        /// Waits with no timeout and succeeds only when the exit code equals returnValue; failure
        /// to start the process is caught and reported as false.
        /// </summary>
        static Boolean RunCommand(string exe, string arguments, int returnValue)
        {
            Console.WriteLine(string.Format("Executing '{0}' '{1}' ...", exe, arguments));
            try
            {
                using (Process p = Process.Start(exe, arguments))
                {
                    p.WaitForExit();
                    if (p.ExitCode != returnValue)
                    {
                        Console.WriteLine(string.Format("ERROR executing process : {0} returned {1}", exe, p.ExitCode));
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                Console.WriteLine("ERROR starting process :" + exe);
                return false;
            }
        }

        static int Main(string[] args)
        {
            // retrieve and check argument
            if (args.Length != 1)
            {
                Console.WriteLine("Invalid argument: must specify network name");
                return 1;
            }
            string sTargetNetworkName = args[0];

            // retrieve current TAP interfaces
            Dictionary<string, string> currentTapInterfaces = GetAllTapInterfaces();

            // check if target network name already exists
            foreach (String sNetCfgInstanceId in currentTapInterfaces.Values)
            {
                // A null name never equals the target because args[0] is non-null, so unreadable
                // adapters are ignored here.
                string name = GetNetworkName(sNetCfgInstanceId);
                if (name == sTargetNetworkName)
                {
                    Console.WriteLine("Requested network name already present");
                    return 0;
                }
            }

            // run the right installer (depends on OS version)
            bool isWindows10 = System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 10;
            // Version.Major of 10 or more selects the Windows 10 installer; anything lower uses
            // the generic one.
            string tapInstaller = isWindows10 ? "tap-windows_10.exe" : "tap-windows.exe";
            if (!RunCommand(tapInstaller, "/S", 0))
            {
                return 2;
            }

            // add a new interface if a pre-existing TAP driver was already present
            if (currentTapInterfaces.Count != 0)
            {
                // Runs only when TAP adapters existed before; on a first install the installer run
                // alone must produce the single new adapter checked below.
                if (!RunCommand(@"C:\Program Files\TAP-Windows\bin\tapinstall.exe", @"install ""C:\Program Files\TAP-Windows\driver\OemVista.inf"" tap0901", 0))
                {
                    return 3;
                }
            }

            // make sure there has the right number of new interfaces
            var newTapInterfaces = GetAllTapInterfaces();
            // Example: 2 adapters before and 3 after gives 1 and passes; 0 or 2 new adapters fails
            // with exit code 4.
            var numNewInterfaces = newTapInterfaces.Count - currentTapInterfaces.Count;
            if (numNewInterfaces != 1)
            {
                Console.WriteLine(string.Format("ERROR: there are {0} new TAP interface created, must be 1", numNewInterfaces));
                return 4;
            }

            // find the key of the new network interface
            string newTapId = null;
            // The keys are adapter subkey names, so the new adapter is the first key that is
            // missing from the earlier snapshot.
            foreach(string key in newTapInterfaces.Keys)
            {
                if (!currentTapInterfaces.ContainsKey(key))
                {
                    newTapId = key;
                    break;
                }
            }

            if (newTapId == null)
            {
                Console.WriteLine("ERROR: can not find new TAP interface");
                return 5;
            }
            Console.WriteLine("New TAP interface is " + newTapId);

            // retrieve the name of the new network interface
            string sNewNetworkName = GetNetworkName(newTapInterfaces[newTapId]);
            // An empty name is rejected too, since netsh would then be given an empty old name.
            if( string.IsNullOrEmpty(sNewNetworkName))
            {
                Console.WriteLine("ERROR: can not determine network name of " + newTapId);
                return 6;
            }

            if(!RenameNetwork(sNewNetworkName, sTargetNetworkName))
            {
                Console.WriteLine("ERROR: can not rename network from " + sNewNetworkName + " to " + sTargetNetworkName);
                return 7;
            }

            Console.WriteLine("Done!");
            return 0;
        }
    }
}
