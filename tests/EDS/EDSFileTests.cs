/*
 * Reads a sample EDS file from the test data folder and checks the parsed device information. It
 * covers the mandatory, optional and manufacturer object lists with their sub-objects, the dummy
 * usage, the comments, and lookups through FindDictObject. A missing file has to surface as
 * FileNotFoundException.
 */
using EDS;
using Xunit;

namespace Tests.EDSTests
{
    public class EDSFileTests
    {
        static string DataFile(string name) => Path.Combine(AppContext.BaseDirectory, "data", name);

        [Fact]
        public void ReadsInfoObjectListsDummiesAndComments()
        {
            var eds = new EDSFile(DataFile("sample.eds"));

            Assert.Equal("sample.eds", eds.FileName);
            Assert.Equal((byte)1, eds.FileVersion);
            Assert.Equal(0xABCu, eds.VendorNumber);
            Assert.Equal(0x10002u, eds.RevisionNumber);
            Assert.True(eds.BaudRate_125);
            Assert.False(eds.BaudRate_1000);
            // The baud rate properties have three states: a rate set to false reads false, while
            // BaudRate_10 reads null.
            Assert.Null(eds.BaudRate_10);

            // Objects are split into three lists by section, each list kept in file order.
            Assert.Equal(new[] { (ushort)0x1000, (ushort)0x1001 }, eds.MandatoryObjects.Select(o => o.Index));
            Assert.Equal(new[] { (ushort)0x1018, (ushort)0x1600 }, eds.OptionalObjects.Select(o => o.Index));
            Assert.Equal(new[] { (ushort)0x2000, (ushort)0x2001, (ushort)0x2002 }, eds.ManufacturerObjects.Select(o => o.Index));

            var ident = eds.OptionalObjects[0];
            Assert.Equal(enumObjectType.REC, ident.ObjectType);
            Assert.Equal(new[] { "Number of entries", "Vendor ID" }, ident.SubObjects.Select(o => o.ParameterName));

            var compact = eds.OptionalObjects[1];
            // The sub-objects of 0x1600 are listed in sub-index order, the third having access rw.
            Assert.Equal(new[] { "NrOfObjects", "Mapped Output", "RxPDO Mapping2" }, compact.SubObjects.Select(o => o.ParameterName));
            Assert.Equal("2", compact.SubObjects[0].DefaultValue);
            Assert.Equal(enumAccessType.rw, compact.SubObjects[2].AccessType);

            // rww and const are separate access types from rw.
            Assert.Equal(enumAccessType.rww, eds.ManufacturerObjects[0].AccessType);
            Assert.True(eds.ManufacturerObjects[0].PDOMapping);
            Assert.Equal(enumAccessType.@const, eds.ManufacturerObjects[1].AccessType);

            Assert.Equal(new[] { enumDataType.UNSIGNED8, enumDataType.UNSIGNED32 }, eds.DummyUsage);
            Assert.Equal(new[] { "first comment", "second comment" }, eds.Comments);
        }

        [Fact]
        public void FindDictObjectFindsVarsAndSubEntries()
        {
            var eds = new EDSFile(DataFile("sample.eds"));

            // FindDictObject takes a null sub-index for a top-level VAR and a number for a
            // sub-entry.
            Assert.Equal("Status", eds.FindDictObject(0x2001, null).ParameterName);
            Assert.Equal("Vendor ID", eds.FindDictObject(0x1018, 1).ParameterName);
            Assert.Equal("Mapped Output", eds.FindDictObject(0x1600, 1).ParameterName);
            // sub-sections named with two hex digits ("2002sub0A")
            Assert.Equal("Gain", eds.FindDictObject(0x2002, 10).ParameterName);
            // the record header itself is no VAR, and a top-level VAR has no sub-index
            Assert.Null(eds.FindDictObject(0x1018, null));
            // 0x1000 is a top-level VAR, so asking it for sub-index 0 finds nothing.
            Assert.Null(eds.FindDictObject(0x1000, 0));
        }

        [Fact]
        public void MissingFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => new EDSFile(DataFile("missing.eds")));
        }
    }
}
