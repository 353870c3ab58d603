/*
 * Checks how a modular slave's slots take modules from its device template. A module assigned to a
 * slot brings its PDOs, CoE init commands and dictionary objects, shifted by the slot's position
 * times the increments. Unassigning the module removes them again. The single test walks one slave
 * through validation, assignment, ENI generation, unassignment, cloning and clearing, and each
 * step relies on the state the step before left behind.
 */
using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class ModuleTests
    {
        /// <summary>
        /// Formats an object as a four-digit hex index and a decimal sub-index, so index 0x8010
        /// with sub-index 1 gives "8010:1". The overload at the end of the class gives init
        /// commands the same form, so the two kinds compare as equal strings.
        /// </summary>
        static string Key(ECATDictObject o) => $"{o.Index:X4}:{o.SubIndexAsInt}";

        /// <summary>
        /// TM2: slot In (AI1 by default or AI2, by ident) once, slot Out (class DO: DO1, with a dictionary and a CoE
        /// init command) twice; increments 1 for PDOs and #x10 for objects.
        /// </summary>
        [Fact]
        public void ModulesBringTheirPDOsInitCmdsAndObjectsWithTheSlotIncrements()
        {
            var host = new Host();
            var s = new ECATSlave(host.Factory.LoadDeviceTemplate(Host.Data("modular", "TM2.xml")));
            Assert.True(host.Master.SlavesList.AddSlave(s));
            var slots = s.Slots;
            Assert.Equal(3, s.SlotsCount);
            // Slot In starts out holding its default module 257 (0x101, AI1), while both Out slots
            // start empty with ident 0.
            Assert.Equal(new[] { "In 257", "Out 0", "Out 0" }, slots.Select(x => $"{x.Name} {x.AssignedModuleIdent}"));
            Assert.Equal(new uint[] { 0x101, 0x102 }, slots[0].CompatibleModulesIdent);
            Assert.Equal(new uint[] { 0x201 }, slots[1].CompatibleModulesIdent);
            Assert.Equal("Digital outputs: DO1", string.Join(",", slots[1].CompatibleModuleClasses.Select(c => c.Name + ": " + string.Join(",", c.Modules.Select(m => m.Name)))));
            // 0x101 is compatible with slot In only, so assigning it to an Out slot throws rather
            // than being ignored.
            Assert.Throws<ArgumentException>(() => slots[1].AssignedModuleIdent = 0x101);
            // Only AI1's PDO is present, and slot 0 adds no shift, so it keeps index 0x1A00 with
            // its first entry at 0x6000.
            Assert.Equal(new[] { "1A00 6000" }, s.PDOList.Select(p => $"{p.Index:X4} {p.PDOEntriesList.First().Index:X4}"));

            // the Out slot needs a module
            var err = host.Master.Validate();
            // Validate returns the first error it finds, with the slave as Obj and the offending
            // slot as SubItem.
            Assert.Equal((ECATErrorCode.SlotsMinInstancesError, (object)s, slots[1]), (err.Code, err.Obj, err.SubItem));

            slots[1].AssignedModuleIdent = 0x201;
            Assert.Equal(ECATErrorCode.OK, host.Master.Validate().Code);
            Assert.Equal(new[] { "1A00 6000", "1601 7010" }, s.PDOList.Select(p => $"{p.Index:X4} {p.PDOEntriesList.First().Index:X4}"));
            Assert.Equal("8010:1 Out1_Scaling 0500", string.Join(",", s.CoeInitCmdsList.Select(c => $"{Key(c)} {c.Comment} {Convert.ToHexString(c.Data)}")));
            // Slot 1 shifts DO1's objects by one 0x10 increment and its PDO by 1, giving 7010/8010
            // objects and PDO 0x1601.
            Assert.Equal(new[] { "7010:0", "7010:1", "8010:0", "8010:1", "8010:2" }, s.GetDictObjects(ECATDictObjectFilter.None).Select(Key));
            Assert.Equal(new[] { "7010:1" }, s.GetDictObjects(ECATDictObjectFilter.Rx).Select(Key));
            var scaling = s.FindDictObject(0x8010, 1);
            // A sub-entry of a simple array takes the array name with its sub-index in brackets.
            Assert.Equal(("Out1_Scaling[1]", "UINT", 16, true), (scaling.Name, scaling.DataType, scaling.BitLen, scaling.IsSimpleArray));
            Assert.Equal(new byte[] { 0x02 }, s.FindDictObject(0x8010, 0).DefaultData);
            // The unshifted index is not found, because lookups use the slot-shifted index.
            Assert.Null(s.FindDictObject(0x8000, 1));

            // a startup command from the dictionary is refused where the module has one
            Assert.False(s.AddCoeInitCmd(host.Factory.CreateCoeInitCmdFromDictObj(scaling)));
            Assert.True(s.AddCoeInitCmd(host.Factory.CreateCoeInitCmdFromDictObj(s.FindDictObject(0x8010, 2))));

            // In the ENI the output PDO 0x1601 lands in Sm2 and the input PDO 0x1A00 in Sm3, and
            // both 0x8010 commands are written.
            var eni = host.Master.GenerateENI().Config.Slave[0];
            Assert.Equal(new[] { 0x1601, 0x1A00 }, eni.ProcessData.Sm2.Pdo.Concat(eni.ProcessData.Sm3.Pdo));
            Assert.Equal(new[] { 0x8010, 0x8010 }, eni.Mailbox.CoE.InitCmds.Select(c => c.Index));

            // the module goes with its PDOs and its command, the one added stays
            slots[1].AssignedModuleIdent = 0;
            Assert.Equal(new[] { 0x1A00 }, s.PDOList.Select(p => p.Index));
            Assert.Equal(new[] { "8010:2" }, s.CoeInitCmdsList.Select(Key));
            Assert.Empty(s.GetDictObjects(ECATDictObjectFilter.None));

            // a clone keeps the modules
            slots[2].AssignedModuleIdent = 0x201;
            // With slot 2 holding DO1, a shift of 2 gives PDO 0x1602, and the clone's slots point
            // back to the clone as their parent.
            var copy = s.Clone(true);
            Assert.Equal(new uint[] { 0x101, 0, 0x201 }, copy.Slots.Select(x => x.AssignedModuleIdent));
            Assert.Same(copy, copy.Slots[2].Parent);
            Assert.Equal(new[] { 0x1A00, 0x1602 }, copy.PDOList.Select(p => p.Index));

            // Clearing drops the default module of slot In as well, which leaves the PDO list
            // empty.
            s.ClearSubDevices();
            Assert.Empty(s.PDOList);
            Assert.All(slots, x => Assert.False(x.HasAssignedModule()));
        }

        static string Key(ECATCoeInitCmd c) => $"{c.Index:X4}:{c.SubIndex}";
    }
}
