using ECATCfg;

namespace ECATCfgGUI
{
    /// <summary>
    /// A slave's name, address, identification, DC settings, sync unit assignment and slots.
    /// </summary>
    internal class ECATSlaveCtrl : ECATObjectCtrl
    {
        public ECATSlaveCtrl(ECATSlave slave, ECATError err) : base(slave)
        {
            ECATMaster master = slave.Master;
            AddText("Name", "Name");
            AddText("Device", "Template.Caption", true);
            AddText("Vendor/product/revision", "Template.VendorProductRevision", true);
            AddCheck("Enabled", "Enabled");
            AddText("Physical address", "PhysAddr");
            AddCheck("Manual physical address", "ManualPhysAddr");
            AddText("Auto-increment address", "AutoIncrAddr", true);
            AddCheck("Check identification", "CheckIdentification");
            AddText("Identification ADO", "IdentificationAdo");
            AddCheck("DC enabled", "DCEnabled");
            AddCheck("SYNC1 enabled", "Sync1Enable");
            AddText("SYNC1 cycle time", "Sync1CycleTime");
            AddText("SYNC1 shift time", "Sync1ShiftTime");
            AddCheck("Assign local cyclic unit", "AssignLocalCyclicUnit");
            AddGrid("Sync unit assignment", "gridSUAssign", slave.SyncUnitAssignList,
                TextColumn("Index", "Index", true),
                ComboColumn("Sync unit", "SyncUnit", master?.SyncUnitsList, "Name"),
                ComboColumn("Task", "Task", master?.TasksList, "TaskId"));
            AddGrid("Slots", "treeSlots", slave.Slots,
                TextColumn("Slot", "Name", true),
                TextColumn("Module", "AssignedModuleName", true));
            AddDialogButton("Diagnosis", () => new OnlineDiagDlg(slave));
            AddDialogButton("SDO", () => new OnlineSDODlg(slave));
            AddDialogButton("ESC registers", () => new OnlineESCDlg(slave));
            AddDialogButton("EEPROM", () => new OnlineEEPROMDlg(slave));
            AddDialogButton("FoE", () => new OnlineFoEDlg(slave));
            ShowError(err);
        }
    }
}
