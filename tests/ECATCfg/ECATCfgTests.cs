/*
 * Exercises the configuration model through Host and Network fixtures. It covers masters with
 * unique names, the modified flag, catalog lookup and caching of device templates, ESI import with
 * overwrite confirmation, and slave lists with port and hot-connect rules. It also covers address
 * assignment and processing order, slave naming, validation, moving and cloning, PLC task lists,
 * topology XML output and a DataContract round trip. Each test builds its own host, so no test
 * sees another's masters or slaves.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class ECATCfgTests
    {
        /// <summary>
        /// Scriptable filter: Select names the device type to keep, Confirm is the answer to every
        /// question, and Asked records each question so a test can count them.
        /// </summary>
        class Filter : IImportESIFilter
        {
            public string Select;
            public bool Confirm;
            public readonly List<string> Asked = new List<string>();
            public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo)
                => esiInfo.Descriptions.Devices.Where(d => d.Type.Value == Select).ToArray();
            public bool ConfirmDlg(string msg, bool alert) { Asked.Add(msg); return Confirm; }
        }

        static string TempDir() => Directory.CreateTempSubdirectory("ecatcfg").FullName;

        [Fact]
        public void HostStartsFactoryProjectAndMasters()
        {
            var host = new Host();
            Assert.Same(host.Project, host.Master.Project);
            // A freshly created project already counts as modified.
            Assert.True(host.Project.ModifiedFlag);
            // Master1 already exists from the host, so creating it again, or renaming another
            // master to it, throws ArgumentException.
            Assert.Throws<ArgumentException>(() => host.Project.CreateMaster("Master1"));
            var m2 = host.Project.CreateMaster("Master2");
            Assert.Throws<ArgumentException>(() => m2.Name = "Master1");
            Assert.Equal(new[] { "Master1", "Master2" }, host.Project.GetExistingMasterNames().OrderBy(n => n));

            // Cleared by hand so the next assertion proves that adding a slave alone sets the flag
            // again.
            host.Project.ModifiedFlag = false;
            host.Add(m2.SlavesList, "TC100");
            Assert.True(host.Project.ModifiedFlag);

            // the factory logs through the host's late-bound logger
            Assert.Null(host.Factory.LoadDeviceTemplate(Host.Data("missing.xml")));
            Assert.Contains(host.Log.Messages, m => m.StartsWith("LEV_ERROR") && m.Contains("missing.xml"));
        }

        [Fact]
        public void TemplatesAreFoundThroughTheCatalogAndLoaded()
        {
            var f = new Host().Factory;
            // The arguments are vendor, product code and revision; with a null check type the
            // revision must match exactly, as the 0x20004 query below shows by returning null.
            string file = f.QueryCatalogForDeviceTemplate(0xABC, 0x10001, 0x20003, null);
            Assert.Equal(Host.Data("templates", "TC100.xml"), file);
            var t = f.LoadDeviceTemplate(file);
            // Loading the same file twice returns the same template object, so loaded templates
            // are reused.
            Assert.Same(t, f.LoadDeviceTemplate(file));
            Assert.Equal((0xABCu, 0x10001u, 0x20003u), (t.VendorID, t.ProductCode, t.RevisionNo));
            Assert.Equal(("Test Vendor", "TC100", "Test coupler", "coupler.bmp"), (t.VendorName, t.Caption, t.Description, t.IconFileName));
            Assert.Equal(new[] { ECATPortType.Y_Ethernet, ECATPortType.K_EBus, ECATPortType.Y_Ethernet }, t.Ports.Select(p => p.PortType));
            Assert.Equal(ECATPortNum.B, t.OutPortNum);

            Assert.Null(f.QueryCatalogForDeviceTemplate(0xABC, 0x10001, 0x20004, null));
            // With HW_EQ only the high word must match: 0x2FFFF and 0x20003 share 0x0002. With
            // LW_EQ only the low word must match: 0x70003 and 0x20003 share 0x0003.
            Assert.Equal(file, f.QueryCatalogForDeviceTemplate(0xABC, 0x10001, 0x2FFFF, RevisionNoCheckType.HW_EQ));
            Assert.Equal(file, f.QueryCatalogForDeviceTemplate(0xABC, 0x10001, 0x70003, RevisionNoCheckType.LW_EQ));
            // NONE ignores the revision, so a revision of 0 still finds the template for product
            // 0x30001.
            var j = f.LoadDeviceTemplate(f.QueryCatalogForDeviceTemplate(0xABC, 0x30001, 0, RevisionNoCheckType.NONE));
            Assert.Equal(new[] { "X1 IN", "B", "C", "D" }, j.Ports.Select(p => p.PortLabel));
        }

        [Fact]
        public void ImportESIWritesTheChosenDevicesIntoTheCatalog()
        {
            var host = new Host(TempDir());
            var f = host.Factory;
            var filter = new Filter { Select = "TD2" };
            string esi = Host.Data("esi", "TestDevices.xml");
            Assert.Equal(1, f.ImportESI(esi, filter));
            Assert.Empty(filter.Asked);
            // Only the selected TD2 device reaches the catalog, so the other product code from the
            // same file finds nothing.
            Assert.Null(f.QueryCatalogForDeviceTemplate(0xABC, 0x40001, 1, null));
            var t = f.LoadDeviceTemplate(f.QueryCatalogForDeviceTemplate(0xABC, 0x40002, 1, null));
            Assert.Equal(("TD2", "Test Vendor"), (t.Caption, t.VendorName));
            Assert.Single(t.PCTContent.EtherCATconfig.Devices);

            // an existing template is overwritten only when the host confirms
            Assert.Equal(0, f.ImportESI(esi, filter));
            Assert.Single(filter.Asked);
            filter.Confirm = true;
            Assert.Equal(1, f.ImportESI(esi, filter));
            // After a confirmed overwrite, loading the same file yields a new template object
            // rather than the earlier one.
            Assert.NotSame(t, f.LoadDeviceTemplate(t.FileName));
        }

        [Fact]
        public void SlavesJoinChainsJunctionPortsAndHotConnectGroups()
        {
            var n = new Network();
            var m = n.Host.Master;
            Assert.Equal(new[] { "TC100_1", "TT8_1", "TT8_2", "TJ4_1", "TJ4_2", "TC100_2", "TC100_3", "TT8_3" }, n.All.Select(s => s.Name));
            Assert.Same(m, n.d.Master);
            Assert.Same(n.Group, n.h2.GetParentHotConnectGroup());
            Assert.Null(n.c2.GetParentHotConnectGroup());
            // the first slave of a hot-connect group checks its identification
            Assert.Equal((true, (ushort)0x12, false), (n.h1.CheckIdentification, n.h1.IdentificationAdo, n.h2.CheckIdentification));

            // an E-Bus terminal can not hang from an Ethernet port
            var list = n.j.GetSubNetwork(ECATPortNum.D);
            // A failed insert returns false and reports the reason through LastResult instead of
            // throwing; the duplicate add and the removal of an absent slave below follow the same
            // pattern.
            Assert.False(list.InsertSlaveBeforeIdx(new ECATSlave(n.Host.Template("TT8")), 0));
            Assert.Equal(ECATSlavesListResult.IncompatiblePortType, list.LastResult);
            Assert.False(m.SlavesList.AddSlave(n.t1));
            Assert.Equal(ECATSlavesListResult.AlreadyPresent, m.SlavesList.LastResult);
            Assert.False(n.Group.RemoveSlave(n.t1));
            Assert.Equal(ECATSlavesListResult.NotPresent, n.Group.LastResult);
        }

        [Fact]
        public void EnabledSlavesComeInProcessingOrderAndAreNumbered()
        {
            var n = new Network();
            var m = n.Host.Master;
            n.t1.Enabled = false;
            // A hand-set physical address survives UpdateSlaveAddresses and does not use up an
            // automatic number: the slave after it gets 1005, not 1006.
            n.c2.PhysAddr = 500;
            m.UpdateSlaveAddresses();

            // coupler, its E-Bus chain (port B), then its port C: junction, its port D, its port C
            var all = m.GetAllEnabledSlaves(true);
            Assert.Equal(new[] { n.c1, n.t2, n.j, n.d, n.c2, n.h1, n.h2 }, all);
            Assert.Equal(new ushort[] { 1001, 1002, 1003, 1004, 500, 1005, 1006 }, all.Select(s => s.PhysAddr));
            // Auto-increment addresses count down from 0 by position in this order, so the second
            // slave wraps to 0xFFFF, and the disabled slave takes no position.
            Assert.Equal(new ushort[] { 0, 0xFFFF, 0xFFFE, 0xFFFD, 0xFFFC, 0xFFFB, 0xFFFA }, all.Select(s => s.AutoIncrAddr));
            Assert.Same(n.d, m.FindSlaveByPhysAddr(1004));

            // GetPreviousPort gives the upstream port and physical address, which are Invalid and
            // -1 at the head of the main line or of a group; GetTopologyPreviousPort names the
            // upstream slave, the master or the group.
            var prev = all.Select(s => { s.GetPreviousPort(out var p, out int a); s.GetTopologyPreviousPort(out _, out string name); return (p, a, name); });
            Assert.Equal(new[] {
                (ECATPortNum.Invalid, -1, "Master"), (ECATPortNum.B, 1001, "TC100_1"), (ECATPortNum.C, 1001, "TC100_1"),
                (ECATPortNum.D, 1003, "TJ4_1"), (ECATPortNum.C, 1003, "TJ4_1"), (ECATPortNum.Invalid, -1, "HC1"), (ECATPortNum.B, 1005, "TC100_3") }, prev);
        }

        [Fact]
        public void NewSlaveNamesAreNumberedAfterTheTemplate()
        {
            var n = new Network();
            var names = new HashSet<string> { "Drive_1", "Drive_2" };
            // The first free number after Drive_1 and Drive_2 is 3. Calling again with the same
            // set gives 4, so a generated name counts as taken for the next call.
            Assert.Equal("Drive_3", n.Host.Master.GenerateNewSlaveName("Drive", names));
            Assert.Equal("Drive_4", n.Host.Master.GenerateNewSlaveName("Drive", names));

            n.t1.Name = "Input";
            Assert.Throws<ArgumentException>(() => n.t2.Name = "Input");
            // TT8_1 became free with the rename to Input, so a new TT8 slave reuses it.
            Assert.Equal("TT8_1", n.Host.Add(n.Host.Master.SlavesList, "TT8").Name);
        }

        [Fact]
        public void ValidateFindsDuplicateNamesAndAddresses()
        {
            var n = new Network();
            var m = n.Host.Master;
            Assert.Equal(ECATErrorCode.OK, m.Validate().Code);

            // a disabled slave is not checked on renaming, only by Validate once enabled
            n.t1.Enabled = false;
            n.t2.Name = n.t1.Name;
            n.t1.Enabled = true;
            var err = m.Validate();
            // Validate reports the second of the two slaves together with the duplicated value.
            Assert.Equal((ECATErrorCode.DuplicateSlaveName, (object)n.t2, (object)"TT8_1"), (err.Code, err.Obj, err.PropertyValue));

            n.t2.Name = "Other";
            n.t1.Enabled = false;
            n.t2.PhysAddr = n.t1.PhysAddr;
            n.t1.Enabled = true;
            err = m.Validate();
            Assert.Equal((ECATErrorCode.DuplicateSlavePhysAddr, (object)n.t2, (object)(ushort)1002), (err.Code, err.Obj, err.PropertyValue));
        }

        [Fact]
        public void MoveAllSlavesFromMasterTakesTheOtherNetwork()
        {
            var n = new Network();
            var other = n.Host.Project.CreateMaster("Master2");
            var oc = n.Host.Add(other.SlavesList, "TC100");
            var ot = n.Host.Add(other.SlavesList, "TT8");
            var grp = n.Host.Factory.CreateHotConnectGroup("HC2");
            other.AddHotConnectGroup(grp);
            n.Host.Add(grp, "TC100");

            // With these arguments, this master ends up holding exactly the other master's slaves
            // and group, and the other master is left empty. Every moved slave, group members
            // included, points to this master afterwards.
            n.Host.Master.MoveAllSlavesFromMaster(other, false, true);
            Assert.Equal(new[] { oc, ot }, n.Host.Master.SlavesList);
            Assert.Equal((0, 0), (other.SlavesList.Count, other.HotConnectGroupsCount));
            Assert.Same(n.Host.Master, ot.Master);
            Assert.Equal(new[] { grp }, n.Host.Master.HotConnectGroups);
            Assert.Same(n.Host.Master, grp[0].Master);
        }

        [Fact]
        public void CloneCopiesTheNetwork()
        {
            var n = new Network();
            var m = n.Host.Master;
            n.c2.PhysAddr = 500;
            m.AddTask(new ECATTask("T1", 1000, 1));
            m.UpdateSlaveAddresses();

            foreach (bool full in new[] { true, false })
            {
                // Full and reduced master clones both keep the name, address and template of every
                // enabled slave, but they hold new slave and group objects that point to the copy.
                // The copy's name gets the suffix _1.
                var copy = m.Clone(full);
                Assert.Equal("Master1_1", copy.Name);
                var all = copy.GetAllEnabledSlaves(true);
                Assert.Equal(n.All.Select(s => (s.Name, s.PhysAddr, s.Template)), all.Select(s => (s.Name, s.PhysAddr, s.Template)));
                Assert.Empty(all.Intersect(n.All));
                Assert.All(all, s => Assert.Same(copy, s.Master));
                Assert.Equal(("HC1", "T1"), (copy.GetHotConnectGroup(0).Name, copy.GetTask(0).TaskId));
                Assert.NotSame(n.Group, copy.GetHotConnectGroup(0));
            }

            // a reduced slave copy is renamed where it is added
            var c = n.c2.Clone(false);
            Assert.Equal((null, false), (c.Name, c.ManualPhysAddr));
            Assert.True(n.j.GetSubNetwork(ECATPortNum.D).AddSlave(c));
            Assert.Equal("TC100_4", c.Name);
        }

        [Fact]
        public void AvailablePLCTasksAreSetFromAStringWithADefault()
        {
            var host = new Host();
            var m = host.Master;
            host.Project.ModifiedFlag = false;
            // Fields alternate between id and caption, and an empty caption falls back to the id.
            // The first id becomes the assigned task.
            m.SetAvailablePLCTasks_FromString("T1|Task 1|T2|", "|");
            Assert.Equal(new[] { KeyValuePair.Create("T1", "Task 1"), KeyValuePair.Create("T2", "T2") }, m.AvailablePLCTasks);
            Assert.Equal("T1", m.AssignedPLCTask);
            Assert.True(host.Project.ModifiedFlag);

            m.AssignedPLCTask = "T2";
            // An assigned task that is still in the new list is kept. When it disappears, the
            // first new entry takes its place, and an odd number of fields such as "a|b|c" throws.
            m.SetAvailablePLCTasks_FromString("T2|x|T3|y", "|");
            Assert.Equal("T2", m.AssignedPLCTask);
            m.SetAvailablePLCTasks_FromString("T3|y", "|");
            Assert.Equal("T3", m.AssignedPLCTask);
            Assert.Throws<ArgumentException>(() => m.SetAvailablePLCTasks_FromString("a|b|c", "|"));
        }

        [Fact]
        public void TopologyXMLDescribesTheNetworkAndCopiesIcons()
        {
            var n = new Network();
            var m = n.Host.Master;
            m.MasterIdx = 2;
            m.EthernetPort = "eth0";
            string dir = TempDir();
            // The file name follows MasterIdx, giving master2.xml, and the template icons are
            // copied next to it.
            m.WriteTopologyXML(dir);

            var root = XDocument.Load(Path.Combine(dir, "master2.xml")).Root;
            Assert.Equal(("2", "Master1", "eth0"), ((string)root.Attribute("masterId"), (string)root.Attribute("masterName"), (string)root.Attribute("ethernetPort")));
            var main = root.Element("main").Elements("slave").ToList();
            Assert.Equal(new[] { "TC100_1", "TT8_1", "TT8_2", "TJ4_1", "TJ4_2", "TC100_2" }, main.Select(s => (string)s.Attribute("name")));
            var j = main[3];
            // TJ4_1 is fourth on the main line, so its auto-increment address is 0 - 3 = 0xFFFD,
            // written in decimal as 65533. Its automatic physical address is 1004.
            Assert.Equal(new[] { "Test junction", "65533", "1004", "TC100_1", "C", "B" },
                new[] { "type", "autoIncrAddress", "physAddr", "previousSlave", "previousPort", "outputPort" }.Select(a => (string)j.Attribute(a)));
            Assert.Equal(new[] { "A X1 IN Y_Ethernet", "B B Y_Ethernet", "C C Y_Ethernet", "D D Y_Ethernet" },
                j.Elements("port").Select(p => $"{p.Attribute("num").Value} {p.Attribute("name").Value} {p.Attribute("type").Value}"));
            Assert.Equal("coupler.bmp", (string)main[0].Attribute("image"));

            var hc = root.Element("hotconnectGroup");
            Assert.Equal("HC1", (string)hc.Attribute("name"));
            // The first group member names the group itself as its previous slave; the next member
            // names the slave before it.
            Assert.Equal(new[] { "HC1", "TC100_3" }, hc.Elements("slave").Select(s => (string)s.Attribute("previousSlave")));
            Assert.Equal("coupler icon\n", File.ReadAllText(Path.Combine(dir, "coupler.bmp")));
        }

        [Fact]
        public void MasterIsStoredAndReadBackWithDataContractSerializer()
        {
            var n = new Network();
            var m = n.Host.Master;
            n.c2.PhysAddr = 500;
            m.UpdateSlaveAddresses();
            m.AcyclicFramesMinPeriod = 0;
            m.EthernetPort = null;

            var serializer = new DataContractSerializer(typeof(ECATMaster));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, m);
            stream.Position = 0;
            // The graph is written to memory and read back. The copy must still resolve addresses,
            // masters, groups and sync units to objects inside the new graph.
            var back = (ECATMaster)serializer.ReadObject(stream);

            var all = back.GetAllEnabledSlaves(true);
            Assert.Equal(n.All.Select(s => (s.Name, s.PhysAddr, s.Template.Caption)), all.Select(s => (s.Name, s.PhysAddr, s.Template.Caption)));
            Assert.Same(all[3], back.FindSlaveByPhysAddr(1004));
            Assert.Same(back, all[7].Master);
            Assert.Equal("HC1", all[7].GetParentHotConnectGroup().Name);
            Assert.Same(back.FindSyncUnit("HC1"), all[7].SyncUnitAssignList[0].SyncUnit);
            // The read-back master brings its own project, which holds only itself.
            Assert.Equal(new[] { "Master1" }, back.Project.GetExistingMasterNames());
            // members stored empty get the defaults back
            Assert.Equal((4000, "", true), (back.AcyclicFramesMinPeriod, back.EthernetPort, back.DCSupported));
        }
    }
}
