/*
 * Loads the ExampleIO.xml device description with XmlSerializer and lists the dictionary objects
 * of the second device's first profile. It checks that the factory turns one object into a CoE
 * init command with its index, subindex, name and data type, the PS transition, no complete
 * access, and data taken from the object's default.
 */
using System.Xml.Serialization;
using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class CoeInitCmdTests
    {
        [Fact]
        public void CoeInitCmdFromADictObjectTakesItsAddressTypeAndACopyOfItsDefault()
        {
            ESIFile.EtherCATInfo info;
            using (var stream = File.OpenRead(Host.Data("ExampleIO.xml")))
                info = (ESIFile.EtherCATInfo)new XmlSerializer(typeof(ESIFile.EtherCATInfo)).Deserialize(stream);
            var profile = info.Descriptions.Devices[1].Profile[0];
            var objs = ECATDictObject.GetDictObjectsList(profile, ECATDictObjectFilter.None, null);
            var factory = new ECATFactory();

            var vendorId = objs.Single(o => o.Index == 0x1018 && o.SubIndexAsInt == 1);
            var cmd = factory.CreateCoeInitCmdFromDictObj(vendorId);
            Assert.Equal((0x1018, 1, "Identity - Vendor ID", "UDINT", ECATCoeTransition.PS, false),
                (cmd.Index, cmd.SubIndex, cmd.Comment, cmd.DataType, cmd.Transition, cmd.CompleteAccess));
            // The four default bytes are the vendor ID 0xABC in little-endian order.
            Assert.Equal(new byte[] { 0xBC, 0x0A, 0, 0 }, cmd.Data);
            // Changing the command's data must leave the object's DefaultData untouched, which
            // shows the command holds its own copy of the bytes.
            cmd.Data[0] = 0;
            Assert.Equal(0xBC, vendorId.DefaultData[0]);

            // without a default value the data is zero, as long as the object
            var value = objs.Single(o => o.Index == 0x6000 && o.SubIndexAsInt == 17);
            Assert.Equal(new byte[2], factory.CreateCoeInitCmdFromDictObj(value).Data);
        }
    }
}
