using System.Linq;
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
            ShowError(err);
        }
    }
}
