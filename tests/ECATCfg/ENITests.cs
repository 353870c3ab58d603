/*
 * Imports every device from ExampleIO.xml into a temporary catalog and builds a master with three
 * slaves. It writes the ENI with WriteENI or GenerateENI and reads it back with XmlSerializer to
 * check cyclic frames, process image variables, per-slave init commands, mailbox, distributed
 * clock and hot-connect data. Further tests check Validate's SYNC1 and hot-connect rules, that the
 * ENI written for the local master has no DC parts, and that a disabled master writes no file.
 */
using System.Reflection;
using System.Xml.Serialization;
using ECATCfg;
using ENIFile;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class ENITests
    {
        /// <summary>
        /// Keeps every device in the file and confirms every question.
        /// </summary>
        class TakeAll : IImportESIFilter
        {
            public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo) => esiInfo.Descriptions.Devices;
            public bool ConfirmDlg(string msg, bool alert) => true;
        }

        /// <summary>Master of EX-DIO88 (d1), EX-AI2 (ai: mailbox, CoE init commands, DC) and EX-DIO88 (d2) from ExampleIO.xml.</summary>
        class Example
        {
            /// <summary>
            /// Each fixture gets its own temporary catalog, so the import does not meet templates
            /// left by another test.
            /// </summary>
            public readonly Host Host = new Host(Directory.CreateTempSubdirectory("ecatcfg").FullName);
            public readonly ECATSlave d1, ai, d2;
            public ECATMaster Master => Host.Master;

            public Example()
            {
                // The three slaves are added to the main line in this order, so
                // UpdateSlaveAddresses numbers them 1001 to 1003, as the slave entries below
                // expect.
                Host.Factory.ImportESI(Host.Data("ExampleIO.xml"), new TakeAll());
                d1 = Add(0x11F40, 0x10000);
                ai = Add(0x12345, 0x10001);
                d2 = Add(0x11F40, 0x10000);
                ai.DCEnabled = true;
                Master.UpdateSlaveAddresses();
            }

            ECATSlave Add(uint productCode, uint revisionNo)
            {
                // A null check type means the revision must match exactly.
                var slave = new ECATSlave(Host.Factory.LoadDeviceTemplate(Host.Factory.QueryCatalogForDeviceTemplate(0xABC, productCode, revisionNo, null)));
                Assert.True(Master.SlavesList.AddSlave(slave));
                return slave;
            }
        }

        /// <summary>
        /// Deserializes a written ENI file into the EtherCATConfig classes.
        /// </summary>
        static EtherCATConfig Read(string file)
        {
            using (var fs = File.OpenRead(file))
                return (EtherCATConfig)new XmlSerializer(typeof(EtherCATConfig)).Deserialize(fs);
        }

        [Fact]
        public void ENIHasTheCyclicFramesProcessImageAndSlaveEntries()
        {
            var ex = new Example();
            var m = ex.Master;
            var t1 = new ECATTask("T1", 500, 1);
            var t2 = new ECATTask("T2", 1000, 2);
            m.AddTask(t1);
            m.AddTask(t2);
            // d1 gets no task.
            ex.d2.SyncUnitAssignList[0].Task = t1;
            ex.ai.SyncUnitAssignList[0].Task = t2;
            var raw = ex.Host.Factory.CreateRawCmd();
            (raw.Cmd, raw.Adp, raw.Ado, raw.DataType, raw.WorkCnt, raw.Comment) = (ECATCmd.FPRD, (ushort)1002, (ushort)0x130, "WORD", 1u, "AL status");
            m.AddRawCmd(raw);
            ex.ai.InsertCoeInitCmd(new ECATCoeInitCmd { Index = 0x8000, SubIndex = 6, Data = new byte[] { 1 }, Transition = ECATCoeTransition.PS });
            string file = Path.Combine(ex.Host.Factory.CatalogPath, "eni.xml");
            // Returns true once the file has been written.
            Assert.True(m.WriteENI(file));
            var cfg = Read(file).Config;

            // d2 in the first task with the clock commands, the mailbox states and the raw command; d1 (unassigned) and ai
            // in the lowest one, which ends with the AL status read of all slaves; LRW counts 1 for reading, 2 for writing
            Assert.Equal(new[] { "T1/1 APRD 65535,2448 4 -1", "T1/1 ARMW 65535,2320 4 -1", "T1/1 LRD 150994944 1 -1", "T1/1 FPRD 1002,304 2 1",
                "T1/1 LRW 16777216 2 3", "T2/2 LRW 33554432 4 4", "T2/2 BRD 0,304 2 3" },
                cfg.Cyclic.SelectMany(c => c.Frame.SelectMany(f => f.Cmd).Select(cmd =>
                    $"{c.TaskId}/{c.Priority} {(ECATCmd)cmd.Cmd} {string.Join(",", cmd.Items)} {cmd.Item} {(cmd.CntSpecified ? cmd.Cnt : -1)}")));
            // The third T1 command, the LRD, carries the single state OK.
            Assert.Equal(new[] { "OK" }, cfg.Cyclic[0].Frame[0].Cmd[2].State.Select(s => s.ToString()));

            // variables after the command headers, padding skipped, the excluded PDO left out
            var inputs = cfg.ProcessImage.Inputs.Variable;
            Assert.Equal(18, inputs.Length);
            // The raw command's data comes first among the 18 inputs, at bit 568.
            Assert.Equal(("RawCmd 0 Data in", 568), (inputs[0].Name, inputs[0].BitOffs));
            Assert.Equal(new[] { "EX-DIO88_2.Inputs Ch.1-4.Input 1 BOOL 680", "EX-DIO88_2.Inputs Ch.5-8.Input 5 BOOL 688", "EX-AI2_1.AI Inputs Ch.1.Value INT 12512" },
                new[] { inputs[1], inputs[5], inputs[17] }.Select(v => $"{v.Name} {v.DataType} {v.BitOffs}"));
            Assert.Equal(("EX-DIO88_1.Outputs Ch.1-4.Output 1", 12496), (cfg.ProcessImage.Outputs.Variable[9].Name, cfg.ProcessImage.Outputs.Variable[9].BitOffs));

            Assert.Equal(new[] { "EX-DIO88_1 1001 0", "EX-AI2_1 1002 65535", "EX-DIO88_2 1003 65534" }, cfg.Slave.Select(s => $"{s.Info.Name} {s.Info.PhysAddr} {s.Info.AutoIncAddr}"));
            var d1 = cfg.Slave[0];
            // d1's send and receive areas both start at bit 12496, the offset of its first output
            // variable above.
            Assert.Equal((12496, 16, 12496), (d1.ProcessData.Send[0].BitStart, d1.ProcessData.Send[0].BitLength, d1.ProcessData.Recv[0].BitStart));
            Assert.Equal(new[] { 0x1600, 0x1601 }, d1.ProcessData.Sm0.Pdo);
            // Each init command comes in this order: address, then vendor and product checks, then
            // the sync managers and the FMMUs.
            Assert.Equal(new[] { "set slave address", "read vendor id", "check vendor id", "read product code", "check product code", "set sm 0", "set sm 1", "set fmmu 0", "set fmmu 1" },
                d1.InitCmds.Select(c => c.Comment));
            Assert.Equal(new byte[] { 0, 0, 0, 2, 2, 0, 0, 7, 0, 0x0F, 0, 2, 1, 0, 0, 0 }, d1.InitCmds[7].Item);

            var ai = cfg.Slave[1];
            Assert.Equal(new[] { 0x1A00 }, ai.ProcessData.Sm3.Pdo);
            Assert.Equal((2, 0, false), (ai.ProcessData.Sm3.DefaultSize, ai.ProcessData.Sm2.Enable, ai.ProcessData.Items[1].SmSpecified));
            // The mailbox areas are 128 bytes each, at 0x1000 for sending and 0x1080 for
            // receiving.
            Assert.Equal(("0x1000 128", "0x1080 128 0x48000000"), ($"0x{ai.Mailbox.Send.Start:X} {ai.Mailbox.Send.Length}", $"0x{ai.Mailbox.Recv.Start:X} {ai.Mailbox.Recv.Length} 0x{ai.Mailbox.Recv.StatusBitAddr:X}"));
            Assert.Equal(new[] { "CoE", "FoE" }, ai.Mailbox.Protocol);
            Assert.Equal(new[] { 0x8000, 0x1C13, 0x8000 }, ai.Mailbox.CoE.InitCmds.Select(c => c.Index));
            Assert.Equal(new[] { "IP set fmmu 2 00000009010000000D08030101000000", "PS set sync0 cycle time 40420F00", "PS activate dc sync 0003" },
                ai.InitCmds.Where(c => c.Comment.Contains("fmmu 2") || c.Comment.Contains("dc") || c.Comment.Contains("sync0"))
                    .Select(c => $"{c.Transition[0]} {c.Comment} {Convert.ToHexString((byte[])c.Item)}"));
            // The sync0 cycle bytes 40420F00 read as 1000000 in little-endian order, the same
            // value as CycleTime0.
            Assert.Equal((true, 1000000, 8000 + 3 * 1300), (ai.DC.ReferenceClock, ai.DC.CycleTime0, ai.DC.ShiftTime));
            Assert.Equal(("B", 1002), (cfg.Slave[2].PreviousPort[0].Port, cfg.Slave[2].PreviousPort[0].PhysAddr));
            Assert.Contains(cfg.Master.InitCmds, c => c.Comment == "clear dc activation");
        }

        [Fact]
        public void ENIDescribesTopologyAndHotConnectGroups()
        {
            var n = new Network();
            // GenerateENI builds the configuration in memory without writing a file; this network
            // yields no cyclic entries.
            var cfg = n.Host.Master.GenerateENI().Config;
            Assert.Empty(cfg.Cyclic);
            Assert.Equal(("C", 1001), (cfg.Slave[3].PreviousPort[0].Port, cfg.Slave[3].PreviousPort[0].PhysAddr));
            var h1 = cfg.Slave[6];
            // The group's first member carries the group name, a member count of 2 and the
            // identification ADO 0x12, written in decimal as 18. It identifies itself with an APRD
            // at that ADO and has no previous port because it heads the group.
            Assert.Equal(("HC1", 2, "18"), (h1.HotConnect.GroupName, h1.HotConnect.GroupMemberCnt, h1.Info.Identification.Ado));
            Assert.Equal((ECATCmd.APRD, 0x12), ((ECATCmd)h1.HotConnect.IdentifyCmd[0].Cmd, h1.HotConnect.IdentifyCmd[0].Ado));
            Assert.Null(h1.PreviousPort);
            // Only the first group member gets a hot-connect section.
            Assert.Null(cfg.Slave[7].HotConnect);
        }

        [Fact]
        public void ValidateChecksSync1AndHotConnectSyncUnits()
        {
            var ex = new Example();
            var m = ex.Master;
            ex.ai.Sync1Enable = true;
            ex.ai.Sync1CycleTime = 1500; // SYNC0 runs at the default task's 4000 us
            var err = m.Validate();
            // 1500 is not a whole multiple of 4000, so Validate names the AI slave and the
            // rejected value.
            Assert.Equal((ECATErrorCode.Sync1CycleNotMultipleOfSync0Cycle, (object)ex.ai, (object)1500), (err.Code, err.Obj, err.PropertyValue));
            ex.ai.Sync1CycleTime = 8000;
            // 8000 is twice the SYNC0 cycle and passes, but a shift of 4000 equals the cycle and
            // must be strictly less; 100 passes.
            ex.ai.Sync1ShiftTime = 4000;
            Assert.Equal(ECATErrorCode.Sync1ShiftNotLessThenSync0Cycle, m.Validate().Code);
            ex.ai.Sync1ShiftTime = 100;
            Assert.Equal(ECATErrorCode.OK, m.Validate().Code);
            // With DC switched off on the master, the SYNC1 checks are skipped and 1500 passes.
            m.DCSupported = false;
            ex.ai.Sync1CycleTime = 1500;
            Assert.Equal(ECATErrorCode.OK, m.Validate().Code);

            var n = new Network();
            n.c1.SyncUnitAssignList[0].SyncUnit = n.h1.SyncUnitAssignList[0].SyncUnit;
            // One sync unit shared by slaves inside and outside a hot-connect group is reported. A
            // group member left without a sync unit is reported next.
            Assert.Equal(ECATErrorCode.SyncUnitWithDifferentHotConnectGroups, n.Host.Master.Validate().Code);
            n.c1.SyncUnitAssignList[0].SyncUnit = null;
            n.h2.SyncUnitAssignList[0].SyncUnit = null;
            Assert.Equal(ECATErrorCode.InHotConnectButNotAssignedToSyncUnit, n.Host.Master.Validate().Code);
        }

        [Fact]
        public void LocalMasterENIHasNoDCAndDisabledMasterWritesNothing()
        {
            var ex = new Example();
            var m = ex.Master;
            // The ENI for the local master shows a cycle time of 5000, no ARMW and no DC commands.
            // Afterwards the master still reads DCSupported true and a default cycle of 1000.
            m.DefaultTaskCycleTime = 1000;
            Assert.Equal(ECATErrorCode.OK, m.WriteENIForLocalMaster().Code);
            // The output path exists only in the private field m_tempOutputENI, which is read here
            // by reflection.
            var cfg = Read((string)typeof(ECATMaster).GetField("m_tempOutputENI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)).Config;
            Assert.Equal(5000, cfg.Cyclic[0].CycleTime);
            Assert.DoesNotContain(cfg.Cyclic[0].Frame[0].Cmd, c => c.Cmd == (int)ECATCmd.ARMW);
            var dc = cfg.Slave[1].DC;
            Assert.Equal((true, false, false), (dc.PotentialReferenceClock, dc.ReferenceClock, dc.CycleTime0Specified));
            Assert.DoesNotContain(cfg.Slave[1].InitCmds, c => c.Comment.Contains("dc"));
            Assert.Equal((true, 1000), (m.DCSupported, m.DefaultTaskCycleTime));

            string file = Path.Combine(ex.Host.Factory.CatalogPath, "disabled.xml");
            m.Enabled = false;
            // A disabled master makes WriteENI return false without creating the file.
            Assert.False(m.WriteENI(file));
            Assert.False(File.Exists(file));
        }
    }
}
