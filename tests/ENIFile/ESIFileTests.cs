/*
 * Deserializes ExampleIO.xml, an ESI device description from the test data folder, with
 * XmlSerializer and checks how the ESIFile classes expose it. The checks cover vendor, groups,
 * type codes, multilingual names, sync managers, FMMUs, PDOs, mailbox protocols, CoE init
 * commands, distributed-clock op modes, EEPROM data and the object dictionary. Numeric attributes
 * are kept as the strings written in the file, so the tests compare text. Read serves both tests
 * and disposes its stream once deserializing is done.
 */
using System.Xml.Serialization;
using ESIFile;
using Xunit;

namespace Tests.ENIFileTests
{
    public class ESIFileTests
    {
        static EtherCATInfo Read(string name)
        {
            using var stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", name));
            return (EtherCATInfo)new XmlSerializer(typeof(EtherCATInfo)).Deserialize(stream);
        }

        [Fact]
        public void ReadsDevicesWithCodesPdosSmMailboxAndDc()
        {
            var info = Read("ExampleIO.xml");
            // Ids keep their "#x" hex notation as text and are not parsed into numbers.
            Assert.Equal("#x00000ABC", info.Vendor.Id);
            Assert.Equal(new[] { "DigIO", "AnaIn" }, info.Descriptions.Groups.Select(g => g.Type));

            var dio = info.Descriptions.Devices[0];
            Assert.Equal("EX-DIO88", dio.Type.Value);
            Assert.Equal("#x00011F40", dio.Type.ProductCode);
            Assert.Equal("#x00010000", dio.Type.RevisionNo);
            // GetLang: the asked language wins over the first name, an unknown one falls back to the first.
            Assert.Equal("EX-DIO88 8Ch. Dig. In/Out 24V", dio.Name.GetLang("1033"));
            Assert.StartsWith("EX-DIO88 8 Kanal", dio.Name.GetLang("1036"));
            // A device without a comment yields null from GetLang instead of throwing.
            Assert.Null(dio.Comment.GetLang("1033"));
            Assert.Equal(new[] { "Outputs", "Inputs" }, dio.Sm.Select(s => s.Value));
            // StartAddress, ControlByte and Enable are raw strings, so hex and decimal values sit
            // side by side.
            Assert.Equal(new[] { "#x0f00", "#x44", "1" }, new[] { dio.Sm[0].StartAddress, dio.Sm[0].ControlByte, dio.Sm[0].Enable });
            Assert.Equal(new[] { "Outputs", "Inputs" }, dio.Fmmu.Select(f => f.Value));
            Assert.Null(dio.Mailbox);
            Assert.Equal(new[] { "#x1600", "#x1601" }, dio.RxPdo.Select(p => p.Index.Value));
            // Sm is read as a number, and SmSpecified tells that the attribute was present.
            Assert.True(dio.RxPdo[0].Fixed && dio.RxPdo[0].SmSpecified && dio.RxPdo[0].Sm == 0);
            var entries = dio.TxPdo[1].Entry;
            Assert.Equal(5, entries.Length);
            Assert.Equal(("#x6010", "3", 1, "BOOL", "Input 7"),
                (entries[2].Index.Value, entries[2].SubIndex, entries[2].BitLen, entries[2].DataType, entries[2].Name.GetLang("1033")));
            // A padding entry has index "#x0" and a bit length of 4, with no sub-index, data type
            // or name.
            Assert.Equal(("#x0", null, 4, null), (entries[4].Index.Value, entries[4].SubIndex, entries[4].BitLen, entries[4].Name));
            Assert.Equal(128, dio.Eeprom.ByteSize);

            var ai = info.Descriptions.Devices[1];
            // This revision is written in decimal, unlike the first device's "#x" value, so
            // callers have to handle both notations.
            Assert.Equal("65537", ai.Type.RevisionNo);
            Assert.Equal(new[] { "MBoxOut", "MBoxIn", "Outputs", "Inputs" }, ai.Sm.Select(s => s.Value));
            Assert.Equal("MBoxState", ai.Fmmu[2].Value);
            Assert.Equal("#x1a01", ai.TxPdo[0].Exclude[0].Value);
            // Optional attributes that are absent leave their Specified flag false.
            Assert.False(ai.TxPdo[1].MandatorySpecified);
            Assert.True(ai.Mailbox.DataLinkLayer);
            Assert.NotNull(ai.Mailbox.FoE);
            Assert.Null(ai.Mailbox.EoE);
            var coe = ai.Mailbox.CoE;
            Assert.True(coe.PdoAssign && coe.PdoAssignSpecified);
            Assert.False(coe.PdoConfig);
            Assert.Equal(2, coe.InitCmd.Length);
            Assert.Equal(new[] { DeviceTypeMailboxCoEInitCmdTransition.PS }, coe.InitCmd[0].Transition);
            Assert.Equal(("#x8000", "#x15", "Filter settings 60 Hz"), (coe.InitCmd[0].Index, coe.InitCmd[0].SubIndex, coe.InitCmd[0].Comment));
            // Hex data in the file comes back as raw bytes.
            Assert.Equal(new byte[] { 1, 0 }, coe.InitCmd[0].Data.Value);
            Assert.False(coe.InitCmd[0].CompleteAccessSpecified);
            // The first command leaves CompleteAccess unspecified, while the second sets it.
            Assert.True(coe.InitCmd[1].CompleteAccess);
            Assert.Equal(new[] { DeviceTypeMailboxCoEInitCmdTransition.PS, DeviceTypeMailboxCoEInitCmdTransition.SO }, coe.InitCmd[1].Transition);
            Assert.Equal(new byte[] { 2, 0, 0, 0x1a, 1, 0x1a }, coe.InitCmd[1].Data.Value);

            var dcSync = ai.Dc.OpMode[1];
            Assert.Equal(("DcSync", "#x300"), (dcSync.Name, dcSync.AssignActivate));
            // The Sync0 cycle time has a factor of 1 and a value of 0.
            Assert.Equal((1, 0), (dcSync.CycleTimeSync0.Factor, dcSync.CycleTimeSync0.Value));
            Assert.True(dcSync.ShiftTimeSync0.Input);
            // An op mode without a Sync0 cycle element reads null here, so callers have to check
            // before use.
            Assert.Null(ai.Dc.OpMode[0].CycleTimeSync0);
            Assert.Equal(new byte[] { 0, 0x10, 0x80, 0, 0x80, 0x10, 0x80, 0 }, ai.Eeprom.BootStrap);
        }

        [Fact]
        public void ReadsDictionaryTypesAndObjects()
        {
            var ai = Read("ExampleIO.xml").Descriptions.Devices[1];
            // The profile's Item holds the dictionary, and IsType both asserts its type and casts
            // it.
            var dict = Assert.IsType<DictionaryType>(ai.Profile[0].Item);
            var types = dict.DataTypes.ToDictionary(t => t.Name);
            // Base, array, record and enum types tell themselves apart by their own elements.
            Assert.Equal((false, false, false), (types["UINT"].IsArray, types["UINT"].IsRecord, types["UINT"].IsEnum));
            Assert.Equal((true, false, false), (types["DT1C13ARR"].IsArray, types["DT1C13ARR"].IsRecord, types["DT1C13ARR"].IsEnum));
            Assert.Equal((false, true, false), (types["DT1C13"].IsArray, types["DT1C13"].IsRecord, types["DT1C13"].IsEnum));
            Assert.Equal((false, false, true), (types["DT800EN02"].IsArray, types["DT800EN02"].IsRecord, types["DT800EN02"].IsEnum));
            // For an array type, Items[0] is its ArrayInfoType carrying the lower bound and
            // element count.
            var arr = (ArrayInfoType)types["DT1C13ARR"].Items[0];
            Assert.Equal(("UINT", 1, 2), (types["DT1C13ARR"].BaseType, arr.LBound, arr.Elements));
            var enums = types["DT800EN02"].Items.Cast<EnumInfoType>().ToArray();
            Assert.Equal(new[] { "0", "1", "2" }, enums.Select(e => e.Enum));
            Assert.Equal("60 Hz FIR", enums[1].Text.GetLang("1033"));
            var value = types["DT6000"].Items.Cast<SubItemType>().Last();
            // SubIdx stays a string, while BitSize and BitOffs are numbers, with Value starting at
            // bit 16.
            Assert.Equal(("17", "Value", "INT", 16, 16), (value.SubIdx, value.Name, value.Type, value.BitSize, value.BitOffs));
            Assert.Equal(("ro", SubItemTypeFlagsCategory.M, SubItemTypeFlagsPdoMapping.T),
                (value.Flags.Access.Value, value.Flags.Category, value.Flags.PdoMapping));

            var objs = dict.Objects;
            Assert.Equal(new[] { "#x1000", "#x1008", "#x1018", "#x1c13", "#x2000", "#x6000", "#x8000" }, objs.Select(o => o.Index.Value));
            Assert.Equal(("Device type", "UDINT", 32), (objs[0].Name.GetLang("1033"), objs[0].Type, objs[0].BitSize));
            // ItemsElementName tells which kind each Items entry is, so DefaultData entries can be
            // cast to byte arrays.
            Assert.Equal(new[] { ItemsChoiceType1.DefaultData }, objs[0].Info.ItemsElementName);
            Assert.Equal(new byte[] { 0x89, 0x13, 0, 0 }, (byte[])objs[0].Info.Items[0]);
            Assert.Equal((ObjectTypeFlagsCategory.M, false), (objs[0].Flags.Category, objs[0].Flags.PdoMappingSpecified));
            // A DefaultString entry is cast to string instead.
            Assert.Equal((ItemsChoiceType1.DefaultString, "VD-IO8"), (objs[1].Info.ItemsElementName[0], (string)objs[1].Info.Items[0]));
            var identity = objs[2].Info;
            // Identity's info holds only SubItem entries, each with its own nested Info.
            Assert.All(identity.ItemsElementName, n => Assert.Equal(ItemsChoiceType1.SubItem, n));
            var vendor = (ObjectInfoTypeSubItem)identity.Items[1];
            Assert.Equal("Vendor ID", vendor.Name);
            Assert.Equal(new byte[] { 0xbc, 0x0a, 0, 0 }, (byte[])vendor.Info.Items[0]);
            var filter = objs[4].Flags;
            // Backup and Setting are read as numbers and are present only where their Specified
            // flags are true.
            Assert.Equal(("rw", ObjectTypeFlagsCategory.O, 1, 1), (filter.Access.Value, filter.Category, filter.Backup, filter.Setting));
            Assert.True(filter.BackupSpecified && filter.SettingSpecified);
        }
    }
}
