using System.Linq;
using System.Windows;
using ECATCfg;

namespace ECATCfgGUI
{
    /// <summary>
    /// The master's settings and the sync unit and task of every slave's sync unit assignment.
    /// </summary>
    internal class ECATMasterCtrl : ECATObjectCtrl
    {
        public ECATMasterCtrl(ECATMaster master, ECATError err) : base(master)
        {
            AddText("Name", "Name");
            AddCheck("Enabled", "Enabled");
            AddCombo("Ethernet port", "EthernetPort", master.AvailableEthernetPorts);
            AddCombo("Redundancy port", "RedundancyPort", master.AvailableRedundancyPorts);
            AddCombo("PLC task", "AssignedPLCTask", master.AvailablePLCTasks);
            AddText("Default task cycle time", "DefaultTaskCycleTime");
            AddText("Sync shift time [%]", "SyncShiftTimePercent");
            AddText("Divergence threshold", "DivergenceThreshold");
            AddText("Acyclic frames min. period", "AcyclicFramesMinPeriod");
            AddCheck("Always read ident info", "AlwaysReadIdentInfo");
            AddCheck("EoE enabled", "EoE_enable");
            AddGrid("Sync unit assignment", "gridSUAssign", master.GetAllSlaves(true).SelectMany(s => s.SyncUnitAssignList).ToList(),
                TextColumn("Slave", "Parent.Name", true),
                TextColumn("Index", "Index", true),
                ComboColumn("Sync unit", "SyncUnit", master.SyncUnitsList, "Name"),
                ComboColumn("Task", "Task", master.TasksList, "TaskId"));
            AddDialogButton("ENI", () => { var eni = master.GenerateENI(); return (eni == null) ? null : new ENIViewDlg(eni); });
            AddDialogButton("Topology", () => new TopologyDlg(master));
            AddDialogButton("Scan network", () => ScanNetwork(master));
            AddDialogButton("Online mode", () => new OnlineModeConfigDlg(master, OnlineModeConfigDlg.OnlineModeEnableFlags.All));
            AddDialogButton("Debug logs", () => new OnlineDebugLogs(master));
            AddDialogButton("Init command logs", () => new OnlineInitCmdLogs(master));
            ShowError(err);
        }

        /// <summary>
        /// The dialog comparing the master with the scanned network when the scan gives a master
        /// (the network differs); otherwise (matching network or an error) the result goes to the log.
        /// </summary>
        private static Window ScanNetwork(ECATMaster master)
        {
            ECATMaster scanned;
            ECATScanNetworkResult result = master.ScanNetworkAndCompare(out scanned);
            if (result == ECATScanNetworkResult.OK && scanned != null)
                return new ScanResultDlg(master, scanned);
            master.Project.Factory.Logger.PrintMessage(master.Name + ": scan network: " + Utils.GetEnumDescription(result), enuLogLevels.LEV_INFO);
            return null;
        }
    }
}
