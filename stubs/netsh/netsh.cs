// Stand-in for netsh (built as netsh.exe and netsh), of which 005_TAPsetup uses only
// `netsh interface set interface name="OLD" newname="NEW"`: it renames the network connection named OLD
// in the registry (under Mono: the store that MONO_REGISTRY_PATH names) and fails when there is none.
using System;
using Microsoft.Win32;

class Netsh
{
    const string GUID_NetworkAdapter = "{4D36E972-E325-11CE-BFC1-08002BE10318}";

    static int Main(string[] args)
    {
        if (args.Length != 5 || string.Join(" ", args, 0, 3) != "interface set interface" || !args[3].StartsWith("name=") || !args[4].StartsWith("newname="))
        {
            Console.WriteLine("usage: netsh interface set interface name=\"OLD\" newname=\"NEW\"");
            return 1;
        }
        string oldName = args[3].Substring("name=".Length);
        string newName = args[4].Substring("newname=".Length);

        using (RegistryKey connections = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Control\Network\" + GUID_NetworkAdapter))
        {
            foreach (string id in connections?.GetSubKeyNames() ?? new string[0])
            {
                using (RegistryKey connection = connections.OpenSubKey(id + @"\Connection", true))
                {
                    if (connection != null && (string)connection.GetValue("Name") == oldName)
                    {
                        connection.SetValue("Name", newName);
                        return 0;
                    }
                }
            }
        }
        Console.WriteLine("The interface \"" + oldName + "\" was not found.");
        return 1;
    }
}
