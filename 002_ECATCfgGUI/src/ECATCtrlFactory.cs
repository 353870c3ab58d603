using System.Windows;
using ECATCfg;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ECATCfgGUI
{
    /// <summary>
    /// Looks up which slave is attached to a given port of another slave, using each slave's stored
    /// previous-port link.
    /// </summary>
    internal class ECATNetworkGraph
    {
        private Dictionary<string, ECATSlave> m_map;

        public ECATNetworkGraph(ECATMaster master)
        {
            m_map = new Dictionary<string, ECATSlave>();
            foreach (var slave in master.GetAllEnabledSlaves(true))
            {
                // Each enabled slave records the slave and port it hangs from; the map is keyed by
                // that upstream end.
                slave.GetTopologyPreviousPort(out ECATPortNum portNum, out string slaveName);
                if (portNum != ECATPortNum.Invalid)
                    m_map[GetKey(slaveName, portNum)] = slave;
            }
        }

        private string GetKey(string slaveName, ECATPortNum portNum)
        {
            // For example, slave "Term1" and port B give the key "Term1_B". A slave name that
            // contains "_" could produce the same key as a different name and port pair.
            return slaveName + "_" + portNum.ToString();
        }

        public ECATSlave GetConnectedSlave(ECATSlave slave, ECATPort port)
        {
            ECATSlave result = null;
            // Returns null when nothing is connected to that port.
            m_map.TryGetValue(GetKey(slave.Name, port.PortNum), out result);
            return result;
        }
    }

    // info about an item in a text file EtherCAT Slave Controller Registers and Objects
    // contains the size and the item name
    internal class ESCItemInfo
    {
        private readonly ushort m_length;
        private readonly string m_name;

        public ESCItemInfo(ushort length, string name)
        {
            m_length = length;
            m_name = name;
        }

        public ushort Length
        {
            get { return m_length; }
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Builds a map from the hex address in the first field to the length and name. Lines that
        /// are empty, start with ';' or fail to parse are skipped.
        /// </summary>
        public static Dictionary<ushort, ESCItemInfo> LoadESCItemInfoMap(string fileContents)
        {
            // example line:
            // 0C12,16, EU Delta (PWM Step) [cycles]
            const string NEWLINE = "\r\n";
            Dictionary<ushort, ESCItemInfo> result = new Dictionary<ushort, ESCItemInfo>();
            // Only CRLF separates lines. A file with bare LF line endings comes through as a
            // single line and gives no entries.
            string[] lines = fileContents.Split(new string[] { NEWLINE }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                if (line.Length == 0 || line[0] == ';')
                    continue; // invalid line or comment line
                var parts = line.Split(new char[] { ',' });
                ushort key, length;
                // A name that contains a comma yields more than three parts, and that line is
                // dropped.
                if (parts.Length == 3
                    && ushort.TryParse(parts[0], System.Globalization.NumberStyles.HexNumber, null, out key)
                    && ushort.TryParse(parts[1], out length))
                {
                    string name = parts[2];
                    // Add throws ArgumentException when the same address appears twice.
                    result.Add(key, new ESCItemInfo(length, name));
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Exposed to COM. Changing the ProgId, the Guid or the public member layout breaks clients
    /// that are already registered.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("ECATCfgGUI.ImportESIFilter")]
    [System.Runtime.InteropServices.Guid("9A32731C-3A69-443B-B408-058B16FA1EF4")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ImportESIFilter : IImportESIFilter
    {
        public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo)
        {
            var dlg = new ImportESIFilterDlg(esiInfo);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            var result = dlg.ShowDialog();
            // Cancel or closing the window returns null, not an empty array.
            if (result == null || result == false)
                return null;
            return dlg.SelectedDevices;
        }

        public bool ConfirmDlg(string msg, bool alert)
        {
            return (MessageBox.Show(msg, null, MessageBoxButton.OKCancel,
                alert ? MessageBoxImage.Warning : MessageBoxImage.Question) == MessageBoxResult.OK);
        }
    }

    class ImportESIItem
    {
        private readonly ESIFile.EtherCATInfoDescriptionsDevice m_esiDevice;
        private readonly string m_name;
        private readonly string m_description;
        private readonly string m_version;
        private readonly string m_productCode;
        private readonly string m_revisionNo;

        public ImportESIItem(ESIFile.EtherCATInfoDescriptionsDevice device)
        {
            m_esiDevice = device;
            m_name = device.Type.Value;
            // Only the language code "1033" is read for the description.
            m_description = device.Name.GetLang("1033");
            m_version = ECATCfg.Utils.ToVersion32(device.Type.RevisionNo);
            // Product code and revision are displayed in hex whatever format they had in the file.
            m_productCode = "0x" + ECATCfg.Utils.FromHexDec(device.Type.ProductCode).ToString("X");
            m_revisionNo = "0x" + ECATCfg.Utils.FromHexDec(device.Type.RevisionNo).ToString("X");
        }

        public ESIFile.EtherCATInfoDescriptionsDevice Device
        {
            get { return m_esiDevice; }
        }

        public string Name
        {
            get{ return m_name; }
        }
        public string Description
        {
            get { return m_description; }
        }
        public string Version
        {
            get{ return m_version; }
        }
        public string ProductCode
        {
            get{ return m_productCode; }
        }
        public string RevisionNo
        {
            get{ return m_revisionNo; }
        }
    }

  public static class ECATCtrlFactory
  {
        /** Provides the default resource dictionary. If it is not null, it is added to every created control.*/
        private static ResourceDictionary m_globalResDict;

        /** Creates the user controls. The type parameter is used to determine which type of control should be created. The object \a obj provides content for the control.
          * If the content type does not fit the requested type, null is returned. 
          * As 'special case' the type parameter can be 'NotSpecified'. In that case the factory will create the user control according to the type of obj. */

        public static UserControl CreateCtrl(ECATCtrlType ctrlType, Object obj)
        {
            // Sets an AppContext switch on every call, before any control is built, so it is in
            // effect when the first WPF control is created.
            AppContext.SetSwitch("Switch.MS.Internal.DoNotInvokeInWeakEventTableShutdownListener", true);

            // Stays null unless obj arrived wrapped in an ECATError; the controls receive it so
            // they can show the error alongside the content.
            ECATError ecatErrorObj = null;

            // If the control type is not specified determine it from the object type
            if (ctrlType == ECATCtrlType.NotSpecified)
            {
                // The biject may be of type error;
                if (obj is ECATError)
                {
                    // Unwrapping happens only when the type is NotSpecified; with an explicit type
                    // an ECATError obj reaches the switch below unchanged.
                    ecatErrorObj = (ECATError) obj;
                    obj = ecatErrorObj.Obj;
                }

                // Depening on the object type, get the corresponding type of control
                if (obj is ECATMaster)
                    ctrlType = ECATCtrlType.Master;
                else if (obj is ECATSlave)
                    ctrlType = ECATCtrlType.Slave;
                else if (obj is ECATSlavesList)
                    ctrlType = ECATCtrlType.SlavesList;
                else
                    return null;
            }

            // Create an instance of the control according to the type.
            UserControl res;

            // With an explicit type, an obj that does not match it (an ECATError included) gives null.
            switch (ctrlType)
            {
                case ECATCtrlType.Master when obj is ECATMaster:
                    res = new ECATMasterCtrl((ECATMaster) obj, ecatErrorObj);
                    break;
                case ECATCtrlType.Slave when obj is ECATSlave:
                    res = new ECATSlaveCtrl((ECATSlave)obj, ecatErrorObj);
                    break;
                case ECATCtrlType.SlavesList when obj is ECATSlavesList:
                    res = new ECATSlavesListCtrl((ECATSlavesList)obj, ecatErrorObj);
                    break;
                default:
                    return null;
            }

            // Each created control gets the shared dictionary merged; changing
            // GlobalResourceDictionary later affects only controls created afterwards.
            ApplyGlobalResourceDictionary(res);
            return res;
        }
        public static void ApplyGlobalResourceDictionary(FrameworkElement elem)
        {
            // Take care of the resource dictionary with the controls style
            if (m_globalResDict != null)
                elem.Resources.MergedDictionaries.Add(m_globalResDict);
        }

        /**********************************
      * Property: GlobalResourceDictionary
      * */
        public static ResourceDictionary GlobalResourceDictionary
        {
            // Null is allowed and turns off merging for new controls.
            set { m_globalResDict = value; }
            get { return m_globalResDict; }
        }

    }
}
