using System.IO;

namespace ECATCfgGUI.Properties
{
    /// <summary>
    /// Text resources: the register lists of the ESC and EEPROM dialogs (embedded from the .txt files
    /// beside this one; lines "hexaddr,length,name", CRLF-separated, ';' starts a comment line).
    /// </summary>
    internal static class Resources
    {
        internal static string ESC_registers
        {
            get { return Read("ESC_registers.txt"); }
        }

        internal static string EEPROM_registers
        {
            get { return Read("EEPROM_registers.txt"); }
        }

        private static string Read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("ECATCfgGUI.Properties." + name))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
