/*
 * Exercises the master's online operations against a simulated runtime whose network is described
 * by ECATSimNetwork.txt. The operations covered are connecting in remote, gateway and local modes,
 * register, EEPROM, SDO and PDO-entry access, emergencies, network scans and the init-command log.
 * Each test writes the network file, builds a configured master through Host and connects.
 * Failures arrive as ECATException, whose Code holds an ECATOnlineResult value. Some tests rewrite
 * the file partway through and connect again, because a changed network is seen only at the next
 * OnlineConnect.
 */
using System.Runtime.Serialization;
using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    /// <summary>
    /// Online jobs against the master-runtime stand-in. The stand-in reads ECATSimNetwork.txt in the
    /// output folder at each connect, so all online tests sit in this one class (run one at a time).
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// Network lines for the TC100 coupler and the TT8 terminal. Tests with other devices pass
        /// their own line in place of Terminal.
        /// </summary>
        const string Coupler = "0xABC 0x10001 0x20003 -1 -1", Terminal = "0xABC 0x20001 0x10000 0 1";

        /// <summary>
        /// Overwrites the whole network file, so a call must list every slave in E-Bus order and
        /// come before the OnlineConnect that should see it.
        /// </summary>
        static void Network(params string[] lines) => File.WriteAllLines(Path.Combine(AppContext.BaseDirectory, "ECATSimNetwork.txt"), lines);

        /// <summary>
        /// Runs a call that has to fail and returns the exception's code, which the tests compare
        /// with an ECATOnlineResult cast to int.
        /// </summary>
        static int Code(Action call) => Assert.Throws<ECATException>(call).Code;

        /// <summary>Master with coupler TC100 and terminal TT8 on its E-Bus, connected in remote mode to that network.</summary>
        static (Host, ECATSlave, ECATSlave) Connected(string second = "TT8", string secondLine = Terminal)
        {
            var host = new Host();
            var c = host.Add(host.Master.SlavesList, "TC100");
            // second and secondLine replace the terminal's template and network line together,
            // keeping the coupler first both in the configuration and in the file.
            var t = host.Add(host.Master.SlavesList, second);
            host.Master.UpdateSlaveAddresses();
            Network(Coupler, secondLine);
            // Remote mode needs a host in OnlineCommConf, and with the default value OnlineConnect
            // fails, as the first test shows.
            host.Master.OnlineCommConf = "GDB:0,1000#TCPIP:127.0.0.1/5000";
            Assert.Equal(ECATOnlineResult.Ok, host.Master.OnlineConnect());
            return (host, c, t);
        }

        [Fact]
        public void ConnectsInEachModeAndFailsWhenNotConnected()
        {
            var host = new Host();
            var m = host.Master;
            host.Add(m.SlavesList, "TC100").PhysAddr = 7;
            m.UpdateSlaveAddresses();
            Network(Coupler);
            // Before any connect, both master-level state and register calls throw NotConnected.
            Assert.Equal((int)ECATOnlineResult.NotConnected, Code(() => m.GetMasterState()));
            Assert.Equal((int)ECATOnlineResult.NotConnected, Code(() => m.ReadReg(0, 0x10, 2)));

            // the default commConf names no host (0.0.0.0)
            Assert.Equal(ECATOnlineResult.ConnectionErr, m.OnlineConnect());
            Assert.False(m.IsOnlineConnected);
            m.OnlineCommConf = "GDB:0,1000#TCPIP:127.0.0.1/5000";
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect());
            Assert.Equal(new Version(1, 1, 0, 0), m.GetServerVersion());
            // Remote mode reads 1001 from register 0x10 although PhysAddr is 7, because only the
            // ENI-based modes below carry the configured address.
            Assert.Equal(1001ul, m.ReadReg(0, 0x10, 2));

            // local and gateway pass the master's ENI file, whose PhysAddr the runtime takes
            Assert.Equal(ECATErrorCode.OK, m.WriteENIForLocalMaster().Code);
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect(ECATOnlineMode.ecatOnlineGateway, "127.0.0.1:6000"));
            Assert.Equal(7ul, m.ReadReg(0, 0x10, 2));
            m.OnlineMode = ECATOnlineMode.ecatOnlineLocal;
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect(ECATOnlineMode.ecatOnlineLocal, "0"));
            Assert.Equal(7ul, m.ReadReg(0, 0x10, 2));
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineDisconnect());
            // After a disconnect the same call throws NotConnected again.
            Assert.Equal((int)ECATOnlineResult.NotConnected, Code(() => m.GetServerVersion()));

            // the master as the host stores it, read back and given the host's factory
            var serializer = new DataContractSerializer(typeof(ECATMaster));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, m);
            stream.Position = 0;
            var back = (ECATMaster)serializer.ReadObject(stream);
            // The read-back project is given the host's factory before any ENI or online call is
            // made on it.
            back.Project.Factory = host.Factory;
            Assert.Equal(ECATErrorCode.OK, back.WriteENIForLocalMaster().Code);
            Assert.Equal(ECATOnlineResult.Ok, back.OnlineConnect(ECATOnlineMode.ecatOnlineGateway, "127.0.0.1:6000"));
            // Reading 7 shows that PhysAddr survived the serializer round trip into the written
            // ENI.
            Assert.Equal(7ul, back.ReadReg(0, 0x10, 2));
        }

        [Fact]
        public void RegistersEEPROMAndSDOValuesAreReadBack()
        {
            var (host, c, s) = Connected("TM1", "0xABC 0x50001 1 0 1");
            s.WriteReg(0x400, 2, 0xBEEF);
            // Writing 0xBEEF as two bytes reads back low byte first, and the coupler's registers
            // at the same offset stay zero.
            Assert.Equal(new byte[] { 0xEF, 0xBE }, s.ReadReg_Array(0x400, 2));
            Assert.Equal(new byte[] { 0, 0 }, c.ReadReg_Array(0x400, 2));

            // The product code read from the EEPROM matches the second field of the slave's
            // network line.
            Assert.Equal(0x50001u, s.ReadEEPROM((uint)EEPROMRegs.ProductCode));
            s.WriteEEPROM(0x100, 0x1234);
            // Only the low 16 bits are compared, which is the width of the word written at 0x100.
            Assert.Equal(0x1234u, s.ReadEEPROM(0x100) & 0xFFFF);

            var obj = ECATDictObject.FindDictObject(s.Template.ESIDevice.Profile[0], 0x2000, null, null);
            // The read fails until the object has been written, after which it returns the written
            // bytes.
            Assert.Equal((int)ECATOnlineResult.MasterError_ObjectNotFound, Code(() => s.ReadSDO_Array(obj)));
            s.WriteSDO_Array(obj, new byte[] { 0x34, 0x12 });
            Assert.Equal(new byte[] { 0x34, 0x12 }, s.ReadSDO_Array(obj));
            // The master-level call addresses the slave by auto-increment address with explicit
            // numbers instead of the slave object, and returns the same two bytes as the value
            // 0x1234.
            Assert.Equal(0x1234ul, host.Master.ReadSDO(s.AutoIncrAddr, 0x1000, 128, 0x1080, 128, 0x2000, 0, 2));
            // the coupler has no mailbox sync managers
            Assert.Equal((int)ECATOnlineResult.MasterError_ResServiceError, Code(() => c.WriteSDO_Array(obj, new byte[2])));
            // a slave the network lacks
            Assert.Equal((int)ECATOnlineResult.MasterError_SlaveNotFound, Code(() => host.Master.ReadEEPROM(0xFFFE, 0)));
        }

        [Fact]
        public void FailedStateRequestGivesAnEmergency()
        {
            var (_, _, d) = Connected("TM1", "0xABC 0x50001 1 0 1 4");
            d.WriteReg((ushort)ESCReg.ALControl, 1, 0x0F);   // no such state: the slave stays in Init
            var e = d.GetSlaveLastEmergency();
            // The state request fails and yields one emergency with code 0xA000, register 1 and
            // five data bytes.
            Assert.Equal((1u, (ushort)0xA000, (byte)1), (e.errorCnt, e.code, e.reg));
            Assert.Equal(new byte[] { 0x12, 0, 0, 0, 0 }, e.data);
        }

        [Fact]
        public void ForcedPDOEntryReadsAsForcedUntilReleased()
        {
            var (host, _, t) = Connected();
            var m = host.Master;
            bool forced;
            m.WritePDOEntry(ECATPdoWriteMode.ecatPdo_WriteOnce, t.AutoIncrAddr, 0x7000, 1, 1, 1);
            m.WritePDOEntry(ECATPdoWriteMode.ecatPdo_EnableForce, t.AutoIncrAddr, 0x7000, 1, 1, 0);
            // While forcing is on, reads return the forced 0 and report forced, whatever was
            // written before.
            Assert.Equal(0ul, m.ReadPDOEntry(t.AutoIncrAddr, 0x7000, 1, 1, out forced));
            Assert.True(forced);
            m.WritePDOEntry(ECATPdoWriteMode.ecatPdo_DisableForce, t.AutoIncrAddr, 0x7000, 1, 1, 0);
            // Releasing the force brings back the 1 written once at the start.
            Assert.Equal(new byte[] { 1 }, m.ReadPDOEntry_Array(t.AutoIncrAddr, 0x7000, 1, 1, out forced));
            Assert.False(forced);
        }

        [Fact]
        public void ScanComparesWithTheConfiguration()
        {
            var (host, c, t) = Connected();
            var m = host.Master;
            ECATMaster scanned;
            Assert.Equal(ECATScanNetworkResult.OKNetworkMatching, m.ScanNetworkAndCompare(out scanned));
            // When the network matches, no scanned master is returned.
            Assert.Null(scanned);

            // a junction on the coupler's port C: a new master built through the catalog
            Network(Coupler, Terminal, "0xABC 0x30001 0x10000 0 2");
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect());
            // An extra junction makes the scan return a new master built from catalog templates
            // and leaves the configured master at two slaves.
            Assert.Equal(ECATScanNetworkResult.OK, m.ScanNetworkAndCompare(out scanned));
            var all = scanned.GetAllEnabledSlaves();
            Assert.Equal(new[] { "TC100", "TT8", "TJ4" }, all.Select(s => s.Template.Caption));
            // The junction is placed in the subnetwork of the coupler's port C rather than on the
            // E-Bus.
            Assert.Same(all[0].GetSubNetwork(ECATPortNum.C), all[2].Parent);
            Assert.Equal(2, m.GetAllSlaves().Length);

            Network(Coupler, "0xABC 0x99999 1 0 1");
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect());
            Assert.Equal(ECATScanNetworkResult.unknownSlave, m.ScanNetworkAndCompare(out scanned));
            // An unknown product code is both returned as the result and logged at error level
            // through the host's logger.
            Assert.Contains(host.Log.Messages, s => s.StartsWith("LEV_ERROR") && s.Contains("ProductCode=99999"));
        }

        [Fact]
        public void InitCmdLogNamesItsSlave()
        {
            // gateway mode: station addresses and init commands come from the ENI
            var host = new Host();
            var m = host.Master;
            host.Add(m.SlavesList, "TC100");
            var t = host.Add(m.SlavesList, "TT8");
            var d = host.Add(m.SlavesList, "TM1");
            t.PhysAddr = 512;
            // These addresses reach the runtime only through the ENI, which the gateway connect
            // below passes on.
            d.PhysAddr = 768;
            // Gives TM1 a CoE init command for object 0x2000, which the log has to attribute to
            // TM1.
            d.AddCoeInitCmd(host.Factory.CreateCoeInitCmdFromDictObj(ECATDictObject.FindDictObject(d.Template.ESIDevice.Profile[0], 0x2000, null, null)));
            m.UpdateSlaveAddresses();
            Network(Coupler, Terminal, "0xABC 0x50001 1 1 1");
            Assert.Equal(ECATErrorCode.OK, m.WriteENIForLocalMaster().Code);
            Assert.Equal(ECATOnlineResult.Ok, m.OnlineConnect(ECATOnlineMode.ecatOnlineGateway, "127.0.0.1:6000"));
            Assert.Equal((512ul, 768ul), (m.ReadReg(t.AutoIncrAddr, 0x10, 2), m.ReadReg(d.AutoIncrAddr, 0x10, 2)));

            uint first, last;
            m.GetInitCmdLogStatus(out first, out last);
            m.SetMasterState(ECATMasterState.SafeOp);
            // Reading from the position that was last before the state change limits the entries
            // to those the SafeOp request produced, up to 100.
            var log = m.ReadInitCmdLogs(last, 100);
            // The master logs with address 0, the coupler with 1001 and the others with their ENI
            // addresses.
            Assert.Equal(new (string, ushort)[] { ("Master", 0), ("TC100_1", 1001), ("TT8_1", 512), ("TM1_1", 768) },
                log.Select(l => (l.SlaveName, l.SlavePhyAddress)).Distinct());
            // Exactly one CoE entry is expected, which is TM1's command run on the PS transition.
            var coe = Assert.Single(log, l => l.Type == ECATInitCmdType.CoE);
            Assert.Equal(("TM1_1", ENIFile.TransitionType.PS, (ushort?)0x2000, "Setting"), (coe.SlaveName, coe.Transition, coe.CoE_index, coe.Comment));
        }
    }
}
