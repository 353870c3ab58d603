using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    public class SlavesListTests
    {
        [Fact]
        public void InsertRefusesSlavesThatCanNotBeConnectedAndLastResultSaysWhy()
        {
            var h = new Host();
            var list = h.Master.SlavesList;
            h.Add(list, "TC100");
            h.Add(list, "TE1");

            // nothing can follow a slave without an output port
            Assert.False(list.AddSlave(new ECATSlave(h.Template("TT8"))));
            Assert.Equal(ECATSlavesListResult.CanNotAppend, list.LastResult);
            // a slave without an output port can not go before another one
            Assert.False(list.InsertSlaveBeforeIdx(new ECATSlave(h.Template("TE1")), 1));
            Assert.Equal(ECATSlavesListResult.CanNotAppend, list.LastResult);
            // the slave behind must fit the new slave's output: a coupler's E-Bus before a coupler's Ethernet input
            Assert.False(list.InsertSlaveBeforeIdx(new ECATSlave(h.Template("TC100")), 0));
            Assert.Equal(ECATSlavesListResult.IncompatiblePortType, list.LastResult);
            Assert.Equal(2, list.Count);

            // a success and a removal set the result back to OK
            var t = new ECATSlave(h.Template("TT8"));
            Assert.True(list.InsertSlaveBeforeIdx(t, 1));
            Assert.Equal((ECATSlavesListResult.OK, 1, "TT8_1"), (list.LastResult, list.GetSlaveIdx(t), t.Name));
            Assert.False(list.AddSlave(t));
            Assert.True(list.RemoveSlave(t));
            Assert.Equal((ECATSlavesListResult.OK, -1), (list.LastResult, list.GetSlaveIdx(t)));
            Assert.Null(t.Parent);
        }
    }
}
