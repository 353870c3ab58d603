/*
 * Imports an ESI file through a filter that keeps one device type, builds a slave from the catalog
 * template and checks its object dictionary. It covers the keys listed under each access filter,
 * lookups of single objects and subindexes, default bytes and enum values. The second test uses a
 * device whose dictionary and icon come with the import and reads a float default under a
 * decimal-comma culture. It also checks that writing the topology copies the icon next to the
 * master file.
 */
using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class DictionaryTests
    {
        /// <summary>
        /// Keeps only the devices whose type string equals the given one, and confirms every dialog
        /// so an import never stops on a question.
        /// </summary>
        class Filter(string type) : IImportESIFilter
        {
            public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo)
                => esiInfo.Descriptions.Devices.Where(d => d.Type.Value == type).ToArray();
            public bool ConfirmDlg(string msg, bool alert) => true;
        }

        /// <summary>
        /// Builds keys such as "1000" for an object without a subindex and "1018:1" for a subindex;
        /// SubIndexAsInt prints in decimal, so subindex 17 of 0x6000 gives "6000:17".
        /// </summary>
        static string Key(ECATDictObject o) => o.SubIndex == null ? $"{o.Index:X4}" : $"{o.Index:X4}:{o.SubIndexAsInt}";

        static string[] Keys(ECATSlave s, ECATDictObjectFilter f) => s.GetDictObjects(f).Select(Key).ToArray();

        [Fact]
        public void DictionaryOfTheTemplateIsListedFilteredAndFound()
        {
            var host = new Host(Directory.CreateTempSubdirectory("ecatdict").FullName);
            Assert.Equal(1, host.Factory.ImportESI(Host.Data("ExampleIO.xml"), new Filter("EX-AI2")));
            var slave = new ECATSlave(host.Factory.LoadDeviceTemplate(host.Factory.QueryCatalogForDeviceTemplate(0xABC, 0x12345, 0x10001, null)));
            Assert.True(host.Master.SlavesList.AddSlave(slave));

            // plain object, string, record, array in a record (subindex 0 from the record), enum
            Assert.Equal(new[] { "1000", "1008", "1018:0", "1018:1", "1018:2", "1018:3", "1C13:0", "1C13:1", "1C13:2", "2000", "6000:0", "6000:17", "8000:0", "8000:6", "8000:21" },
                Keys(slave, ECATDictObjectFilter.None));
            // All 15 objects are readable, so the Rd filter returns the same count as no filter.
            Assert.Equal(15, slave.GetDictObjects(ECATDictObjectFilter.Rd).Length);
            Assert.Equal(new[] { "1C13:0", "1C13:1", "1C13:2", "2000", "8000:0", "8000:6", "8000:21" }, Keys(slave, ECATDictObjectFilter.Wr));
            Assert.Equal(new[] { "6000:17" }, Keys(slave, ECATDictObjectFilter.Tx));
            Assert.Empty(slave.GetDictObjects(ECATDictObjectFilter.Rx));

            var elem = slave.FindDictObject(0x1C13, 2);
            Assert.Equal(("UINT", 16, "TxPDO assign[2]", false), (elem.DataType, elem.BitLen, elem.Name, elem.IsSimpleArray));
            Assert.Equal(new byte[] { 0x01, 0x1A }, elem.DefaultData);
            // A lookup past the last subindex, or with subindex 0 on an object that has none,
            // returns null instead of throwing.
            Assert.Null(slave.FindDictObject(0x1C13, 3));
            Assert.Equal(new byte[] { 0x89, 0x13, 0, 0 }, slave.FindDictObject(0x1000, null).DefaultData);
            Assert.Null(slave.FindDictObject(0x1000, 0));
            Assert.Equal(new byte[6], slave.FindDictObject(0x1008, null).DefaultData);
            Assert.Equal("Identity - Vendor ID", slave.FindDictObject(0x1018, 1).Name);
            var en = slave.FindDictObject(0x8000, 21);
            Assert.Equal(("UINT", "60 Hz FIR"), (en.EnumValues.BaseType, en.EnumValues.GetString(1)));
            Assert.Equal(3, slave.FindDictObject(0x2000, null).EnumValues.Values.Count());
            Assert.Null(slave.FindDictObject(0x6000, 17).EnumValues);
        }

        [Fact]
        public void ImportedDeviceBringsItsDictionaryFileAndIcon()
        {
            var host = new Host(Directory.CreateTempSubdirectory("ecatdict").FullName);
            Assert.Equal(1, host.Factory.ImportESI(Host.Data("TE1.xml"), new Filter("TE1")));
            var slave = new ECATSlave(host.Factory.LoadDeviceTemplate(host.Factory.QueryCatalogForDeviceTemplate(0xABC, 0x1234, 0x10002, null)));
            // a culture with a decimal comma: the EDS default "1.5" still reads as 1.5
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The culture is switched only for the listing and the float read, and finally
            // restores it so a failing assertion does not leave de-DE in place for later code on
            // this thread.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { "1000", "1001", "1018:0", "1018:1", "1600:0", "1600:1", "1600:2", "2000", "2001", "2002:0", "2002:10" }, Keys(slave, ECATDictObjectFilter.None));
                Assert.Equal(BitConverter.GetBytes(1.5f), slave.FindDictObject(0x2002, 10).DefaultData);
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(new[] { "2000" }, Keys(slave, ECATDictObjectFilter.Tx));
            Assert.Equal(new[] { "1600:1", "1600:2", "2000", "2002:10" }, Keys(slave, ECATDictObjectFilter.Wr));
            var vendor = slave.FindDictObject(0x1018, 1);
            Assert.Equal(("Vendor ID", "UDINT"), (vendor.Name, vendor.DataType));
            Assert.Equal(new byte[] { 0xBC, 0x0A, 0, 0 }, vendor.DefaultData);
            // text defaults (a VISIBLE_STRING, $NODEID+0x200) give zero
            Assert.Empty(slave.FindDictObject(0x2001, null).DefaultData);
            Assert.Equal(new byte[2], slave.FindDictObject(0x2000, null).DefaultData);
            Assert.Null(slave.FindDictObject(0x1018, 2));

            // The slave must be in the master's list before WriteTopologyXML, which writes
            // master0.xml for this master and copies the template's icon into the same directory.
            Assert.True(host.Master.SlavesList.AddSlave(slave));
            string dir = Directory.CreateTempSubdirectory("ecattopo").FullName;
            host.Master.WriteTopologyXML(dir);
            Assert.Equal("te1.bmp", (string)System.Xml.Linq.XDocument.Load(Path.Combine(dir, "master0.xml")).Root.Element("main").Element("slave").Attribute("image"));
            Assert.Equal("te1 icon\n", File.ReadAllText(Path.Combine(dir, "te1.bmp")));
        }
    }
}
