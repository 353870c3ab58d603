using System.Xml;
using System.Xml.Serialization;
using ENIFile;
using Xunit;

namespace Tests.ENIFileTests
{
    public class ENIFileTests
    {
        [Fact]
        public void WritesCyclicFrameCommandsAndReadsThemBack()
        {
            // The single item is written under its LogicalMemoryAddress choice, and Cnt is written
            // only because CntSpecified is set.
            var lrw = new EtherCATConfigConfigCyclicFrameCmd
            {
                State = new[] { EtherCATConfigConfigCyclicFrameCmdState.OK, EtherCATConfigConfigCyclicFrameCmdState.AddWkc },
                Comment = "cyclic cmd LRW", Cmd = 12,
                ItemsElementName = new[] { ItemsChoiceType2.LogicalMemoryAddress }, Items = new[] { 0x10000 },
                Item = 6, Cnt = 3, CntSpecified = true, InputOffs = 26, OutputOffs = 26,
            };
            // Two items with two choices are written as Adp and Ado. CntSpecified is left false,
            // so no Cnt element appears.
            var brd = new EtherCATConfigConfigCyclicFrameCmd
            {
                State = new[] { EtherCATConfigConfigCyclicFrameCmdState.OK }, Comment = "cyclic cmd ALStatus", Cmd = 7,
                ItemsElementName = new[] { ItemsChoiceType2.AutoIncrementAddress, ItemsChoiceType2.PositionAddress },
                Items = new[] { 0, 0x130 }, Item = 2, InputOffs = 40, OutputOffs = 40,
            };
            // The data bytes are serialized as a hex string, which is checked at 508.
            var coeCmd = new EtherCATConfigConfigSlaveMailboxCoEInitCmd
            {
                Transition = new[] { TransitionType.PS }, Comment = "Filter settings", Ccs = 1, Index = 0x8000, SubIndex = 0x15,
                Data = new byte[] { 1, 0 },
            };
            var conf = new EtherCATConfig
            {
                Version = "1.5",
                Config = new EtherCATConfigConfig
                {
                    Master = new EtherCATConfigConfigMaster
                    {
                        Info = new EtherCATConfigConfigMasterInfo { Name = "Master", Destination = new byte[6], Source = new byte[6], EtherType = new byte[] { 0xA4, 0x88 } },
                        InitCmds = new[] { new ECatCmdType(new[] { TransitionType.IP }, "read DL status", 1, 0x110, 3, 2) },
                    },
                    Slave = new[] { new EtherCATConfigConfigSlave
                    {
                        Info = new EtherCATConfigConfigSlaveInfo { Name = "AI", PhysAddr = 1001, VendorId = 0xABC, ProductCode = 0x12345 },
                        Mailbox = new EtherCATConfigConfigSlaveMailbox
                        {
                            DataLinkLayer = true, Protocol = new[] { "CoE" },
                            Send = new EtherCATConfigConfigSlaveMailboxSend { Start = 0x1000, Length = 128 },
                            Recv = new EtherCATConfigConfigSlaveMailboxRecv { Start = 0x1080, Length = 128, StatusBitAddr = 8, StatusBitAddrSpecified = true },
                            CoE = new EtherCATConfigConfigSlaveMailboxCoE { InitCmds = new[] { coeCmd } },
                        },
                    } },
                    Cyclic = new[] { new EtherCATConfigConfigCyclic
                    {
                        // CycleTime is written only because CycleTimeSpecified is set, while
                        // Priority is never set and stays unspecified.
                        CycleTime = 1000, CycleTimeSpecified = true,
                        Frame = new[] { new EtherCATConfigConfigCyclicFrame { Cmd = new[] { lrw, brd } } },
                    } },
                    ProcessImage = new EtherCATConfigConfigProcessImage
                    {
                        Inputs = new EtherCATConfigConfigProcessImageInputs { ByteSize = 1536, Variable = new[] { new VariableType { Name = "AI.Value", DataType = "INT", BitSize = 16, BitOffs = 208 } } },
                        Outputs = new EtherCATConfigConfigProcessImageOutputs { ByteSize = 1536 },
                    },
                },
            };

            var serializer = new XmlSerializer(typeof(EtherCATConfig));
            var text = new StringWriter();
            // An empty namespace set keeps the xsi and xsd declarations off the root, so the
            // unprefixed XPath queries below match.
            serializer.Serialize(text, conf, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
            var doc = new XmlDocument();
            doc.LoadXml(text.ToString());

            // The ENI element names and order.
            var cmds = doc.SelectNodes("/EtherCATConfig[@Version='1.5']/Config/Cyclic/Frame/Cmd");
            // State repeats once per array value. Items[0] appears as Addr, Item appears as
            // DataLength, and Cnt follows them.
            Assert.Equal(new[] { "State", "State", "Comment", "Cmd", "Addr", "DataLength", "Cnt", "InputOffs", "OutputOffs" },
                cmds[0].ChildNodes.Cast<XmlNode>().Select(n => n.Name));
            // Numbers are written in decimal, so the address 0x10000 appears as 65536.
            Assert.Equal(new[] { "OK", "AddWkc", "cyclic cmd LRW", "12", "65536", "6", "3", "26", "26" },
                cmds[0].ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
            // Adp and Ado hold 0 and 0x130 as decimal 304, and Item is written as DataLength.
            Assert.Equal(("0", "304", "2"), (cmds[1]["Adp"].InnerText, cmds[1]["Ado"].InnerText, cmds[1]["DataLength"].InnerText));
            Assert.Null(cmds[1]["Cnt"]);
            // Byte arrays, such as the EtherType bytes A4 88, become uppercase hex text.
            Assert.Equal("A488", doc.SelectSingleNode("//Master/Info/EtherType").InnerText);
            Assert.Equal("0100", doc.SelectSingleNode("//Slave/Mailbox[@DataLinkLayer='true']/CoE/InitCmds/InitCmd/Data").InnerText);

            var back = (EtherCATConfig)serializer.Deserialize(new StringReader(text.ToString()));
            var cyclic = back.Config.Cyclic[0];
            // CycleTime comes back with its value, while PrioritySpecified stays false because no
            // Priority element was written.
            Assert.Equal((1000, false), (cyclic.CycleTime, cyclic.PrioritySpecified));
            var cmd = cyclic.Frame[0].Cmd[0];
            Assert.Equal(lrw.State, cmd.State);
            Assert.Equal((12, 0x10000, 6, 3, 26), (cmd.Cmd, cmd.Items[0], (int)cmd.Item, cmd.Cnt, cmd.OutputOffs));
            // The choice names are read back with the items, so each value keeps its element kind.
            Assert.Equal(new[] { ItemsChoiceType2.LogicalMemoryAddress }, cmd.ItemsElementName);
            Assert.Equal(brd.ItemsElementName, cyclic.Frame[0].Cmd[1].ItemsElementName);
            Assert.Equal(brd.Items, cyclic.Frame[0].Cmd[1].Items);
            // The constructor's 0x110 and 2 come back as Ado and Item.
            Assert.Equal((0x110, 2), (back.Config.Master.InitCmds[0].Ado, (int)back.Config.Master.InitCmds[0].Item));
            var mbx = back.Config.Slave[0].Mailbox;
            // StatusBitAddr round-trips because its Specified flag was set before serializing.
            Assert.Equal((0x1080, 8), (mbx.Recv.Start, mbx.Recv.StatusBitAddr));
            var coe = mbx.CoE.InitCmds[0];
            Assert.Equal((0x8000, 0x15, 1), (coe.Index, coe.SubIndex, coe.Ccs));
            Assert.Equal(new[] { TransitionType.PS }, coe.Transition);
            Assert.Equal(new byte[] { 1, 0 }, coe.Data);
            Assert.Equal(("AI.Value", 208), (back.Config.ProcessImage.Inputs.Variable[0].Name, back.Config.ProcessImage.Inputs.Variable[0].BitOffs));
        }
    }
}
