/*
 * Shows an ENI EtherCAT configuration in a dialog. The constructor makes the configuration's
 * Config the data context and fills three grids with flat lists of wrapper rows. Cyclic rows are
 * flattened from cyclic entry, frame and command, and each row keeps its parent cyclic entry and a
 * running frame number. Startup rows put master init commands before each slave's, with a name
 * beside each command, and CoE rows gather the init commands from each slave's mailbox CoE
 * section.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ECATCfgGUI
{
    /// <summary>
    /// One grid row per cyclic frame command, deriving display values from the raw command.
    /// </summary>
    class ENICyclicCmdWrapper
    {
        public ENIFile.EtherCATConfigConfigCyclic Cyclic
        {
            get;
            set;
        }

        public ENIFile.EtherCATConfigConfigCyclicFrameCmd Cmd
        {
            get;
            set;
        }

        /// <summary>
        /// A logical address wins and prints as eight hex digits; otherwise both the
        /// PositionAddress and AutoIncrementAddress items are needed, else "???".
        /// </summary>
        public string Address
        {
            get
            {
                int? log = null;
                int? phys = null;
                int? offs = null;
                // If an address kind appears more than once, the last occurrence is kept.
                for (int i = 0; i < Cmd.ItemsElementName.Length; i++)
                {
                    if (Cmd.ItemsElementName[i] == ENIFile.ItemsChoiceType2.LogicalMemoryAddress)
                    {
                        log = Cmd.Items[i];
                    }
                    else if (Cmd.ItemsElementName[i] == ENIFile.ItemsChoiceType2.AutoIncrementAddress)
                    {
                        phys = Cmd.Items[i];
                    }
                    else if (Cmd.ItemsElementName[i] == ENIFile.ItemsChoiceType2.PositionAddress)
                    {
                        offs = Cmd.Items[i];
                    }
                }

                if (log.HasValue)
                {
                    return log.Value.ToString("X8");
                }
                else if (phys.HasValue && offs.HasValue)
                {
                    // The PositionAddress value comes first, e.g. position 0x0000 with
                    // auto-increment 0x1000 gives "0000  1000".
                    return string.Format("{0:X4}  {1:X4}", offs.Value, phys.Value);
                }

                return "???";

            }
        }

        /// <summary>
        /// Reinterprets the numeric command code as an ECATCfg.ECATCmd.
        /// </summary>
        public ECATCfg.ECATCmd ecatCmd => (ECATCfg.ECATCmd)(Cmd.Cmd);

        public int DataLength
        {
            get
            {
                // Item is read as a length only when it holds an int; anything else shows 0.
                if( Cmd.Item is int ) return (int)(object)Cmd.Item;
                return 0;
            }

        }
        public int FrameNum
        {
            get;
            set;
        }
    }

    class InitCmdWrapper
    {
        public ENIFile.ECatCmdType Cmd { get; set; }
        public string SlaveName { get; set; }
    }

    class CoEInitCmdWrapper
    {
        public ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd Cmd { get; set; }
        public string SlaveName { get; set; }
    }
    /// <summary>
    /// Interaction logic for ENIViewDlg.xaml
    /// </summary>
    partial class ENIViewDlg : Window
    {      

        public ENIViewDlg(ENIFile.EtherCATConfig eniCfg)
        {
            InitializeComponent();

            DataContext = eniCfg.Config;

            var cycCmdData = new List<ENICyclicCmdWrapper>();

            // Not reset per cyclic entry, so frames are numbered 0, 1, 2… across the whole
            // configuration; two entries with two and one frames give 0, 1, 2.
            int frameNum = 0;
            foreach (var cyc in eniCfg.Config.Cyclic)
            {
                foreach (var frame in cyc.Frame)
                {
                    foreach (var cmd in frame.Cmd)
                    {
                        cycCmdData.Add(new ENICyclicCmdWrapper() { Cyclic = cyc, Cmd = cmd, FrameNum = frameNum });
                    }
                    // Advances once per frame even when the frame has no commands, so empty frames
                    // still use up a number.
                    frameNum++;
                }
            }

            gridCyclicCmd.ItemsSource = cycCmdData;


            var startupData = new List<InitCmdWrapper>();
            // Master commands are added first, so they head the startup list under the name
            // "Master".
            foreach (var cmd in eniCfg.Config.Master.InitCmds)
            {
                startupData.Add(new InitCmdWrapper() { Cmd = cmd, SlaveName = "Master" });
            }
            foreach (var slave in eniCfg.Config.Slave)
            {
                // Slaves without init commands are skipped rather than adding rows.
                if (slave.InitCmds != null)
                {
                    foreach (var cmd in slave.InitCmds)
                    {
                        startupData.Add(new InitCmdWrapper() { Cmd = cmd, SlaveName = slave.Info.Name });
                    }
                }
            }

            gridStartupCmd.ItemsSource = startupData;

            var coeData = new List<CoEInitCmdWrapper>();
            foreach (var slave in eniCfg.Config.Slave)
            {
                // Each level from mailbox down to the CoE command list may be absent; any missing
                // level leaves that slave out.
                if (slave.Mailbox != null && slave.Mailbox.CoE != null && slave.Mailbox.CoE.InitCmds != null)
                {
                    foreach(var cmd in slave.Mailbox.CoE.InitCmds)
                    {
                        coeData.Add(new CoEInitCmdWrapper() { Cmd = cmd, SlaveName = slave.Info.Name });
                    }
                }
            }

            gridCoEInitCmd.ItemsSource = coeData;



        }
    }
}
