using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class DictionaryTests
    {
        class Filter : IImportESIFilter
        {
            public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo)
                => esiInfo.Descriptions.Devices.Where(d => d.Type.Value == "EX-AI2").ToArray();
            public bool ConfirmDlg(string msg, bool alert) => true;
        }

        static string Key(ECATDictObject o) => o.SubIndex == null ? $"{o.Index:X4}" : $"{o.Index:X4}:{o.SubIndexAsInt}";

        static string[] Keys(ECATSlave s, ECATDictObjectFilter f) => s.GetDictObjects(f).Select(Key).ToArray();

        [Fact]
        public void DictionaryOfTheTemplateIsListedFilteredAndFound()
        {
            var host = new Host(Directory.CreateTempSubdirectory("ecatdict").FullName);
            Assert.Equal(1, host.Factory.ImportESI(Host.Data("ExampleIO.xml"), new Filter()));
            var slave = new ECATSlave(host.Factory.LoadDeviceTemplate(host.Factory.QueryCatalogForDeviceTemplate(0xABC, 0x12345, 0x10001, null)));
            Assert.True(host.Master.SlavesList.AddSlave(slave));

            // plain object, record, array in a record (subindex 0 from the record), enum
            Assert.Equal(new[] { "1000", "1018:0", "1018:1", "1018:2", "1018:3", "1C13:0", "1C13:1", "1C13:2", "2000", "6000:0", "6000:17", "8000:0", "8000:6", "8000:21" },
                Keys(slave, ECATDictObjectFilter.None));
            Assert.Equal(14, slave.GetDictObjects(ECATDictObjectFilter.Rd).Length);
            Assert.Equal(new[] { "1C13:0", "1C13:1", "1C13:2", "2000", "8000:0", "8000:6", "8000:21" }, Keys(slave, ECATDictObjectFilter.Wr));
            Assert.Equal(new[] { "6000:17" }, Keys(slave, ECATDictObjectFilter.Tx));
            Assert.Empty(slave.GetDictObjects(ECATDictObjectFilter.Rx));

            var elem = slave.FindDictObject(0x1C13, 2);
            Assert.Equal(("UINT", 16, "TxPDO assign[2]", false), (elem.DataType, elem.BitLen, elem.Name, elem.IsSimpleArray));
            Assert.Equal(new byte[] { 0x01, 0x1A }, elem.DefaultData);
            Assert.Null(slave.FindDictObject(0x1C13, 3));
            Assert.Equal(new byte[] { 0x89, 0x13, 0, 0 }, slave.FindDictObject(0x1000, null).DefaultData);
            Assert.Null(slave.FindDictObject(0x1000, 0));
            Assert.Equal("Identity - Vendor ID", slave.FindDictObject(0x1018, 1).Name);
            var en = slave.FindDictObject(0x8000, 21);
            Assert.Equal(("UINT", "60 Hz FIR"), (en.EnumValues.BaseType, en.EnumValues.GetString(1)));
            Assert.Equal(3, slave.FindDictObject(0x2000, null).EnumValues.Values.Count());
            Assert.Null(slave.FindDictObject(0x6000, 17).EnumValues);
        }

        [Fact]
        public void DictionaryFileIsReadFromTheEDSBesideTheTemplate()
        {
            var slave = new ECATSlave(new Host().Factory.LoadDeviceTemplate(Host.Data("TE1.xml")));
            Assert.Equal(new[] { "1000", "1001", "1018:0", "1018:1", "1600:0", "1600:1", "1600:2", "2000", "2001" }, Keys(slave, ECATDictObjectFilter.None));
            Assert.Equal(new[] { "2000" }, Keys(slave, ECATDictObjectFilter.Tx));
            Assert.Equal(new[] { "1600:1", "1600:2", "2000" }, Keys(slave, ECATDictObjectFilter.Wr));
            var vendor = slave.FindDictObject(0x1018, 1);
            Assert.Equal(("Vendor ID", "UDINT"), (vendor.Name, vendor.DataType));
            Assert.Equal(new byte[] { 0xBC, 0x0A, 0, 0 }, vendor.DefaultData);
            Assert.NotNull(slave.FindDictObject(0x2001, null));
            Assert.Null(slave.FindDictObject(0x1018, 2));
        }
    }
}
