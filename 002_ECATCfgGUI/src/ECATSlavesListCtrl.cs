using ECATCfg;

namespace ECATCfgGUI
{
    /// <summary>
    /// The slaves of a list (a hot-connect group also with its name): name, address, enabled, device.
    /// </summary>
    internal class ECATSlavesListCtrl : ECATObjectCtrl
    {
        public ECATSlavesListCtrl(ECATSlavesList list, ECATError err) : base(list)
        {
            if (list is ECATHotConnectGroup)
                AddText("Name", "Name");
            AddText("Port", "PortNum", true);
            AddGrid("Slaves", "gridSlaves", list.Items,
                TextColumn("Name", "Name"),
                TextColumn("Physical address", "PhysAddr"),
                CheckColumn("Enabled", "Enabled"),
                TextColumn("Device", "Template.Caption", true));
            ShowError(err);
        }
    }
}
