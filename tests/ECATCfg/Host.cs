using ECATCfg;
using Xunit;

namespace Tests.ECATCfgTests
{
    /// <summary>The host's logger object, reached late-bound through DispatchLogger.</summary>
    public class HostLogger
    {
        public readonly List<string> Messages = new List<string>();
        public void PrintMessage(string msg, enuLogLevels level) => Messages.Add(level + " " + msg);
    }

    /// <summary>Does the host's part: factory, logger, catalog (tests/data/templates by default), project, one master.</summary>
    class Host
    {
        public static string Data(params string[] parts) => Path.Combine(AppContext.BaseDirectory, "data", Path.Combine(parts));

        public readonly HostLogger Log = new HostLogger();
        public readonly ECATFactory Factory = new ECATFactory();
        public readonly ECATPrj Project;
        public readonly ECATMaster Master;

        public Host(string catalogPath = null)
        {
            Factory.Logger = new DispatchLogger(Log);
            Assert.True(Factory.SetCatalog(CatalogManager.Catalog.Create(), catalogPath ?? Data("templates")));
            Project = Factory.CreateProject();
            Master = Project.CreateMaster("Master1");
        }

        public ECATDeviceTemplate Template(string name) => Factory.LoadDeviceTemplate(Data("templates", name + ".xml"));

        public ECATSlave Add(ECATSlavesList list, string template)
        {
            var slave = new ECATSlave(Template(template));
            Assert.True(list.AddSlave(slave), list.LastResult.ToString());
            return slave;
        }
    }

    /// <summary>
    /// Coupler c1 (TC100: A=Y in, B=E-Bus out, C=Y) followed by terminals t1, t2 on its E-Bus; on
    /// its port C a junction j (TJ4: A..D Ethernet, B out) with a junction d on port D and a
    /// coupler c2 on port C; a hot-connect group HC1 (with its sync unit) of coupler h1 and
    /// terminal h2.
    /// </summary>
    class Network
    {
        public readonly Host Host = new Host();
        public readonly ECATSlave c1, t1, t2, j, d, c2, h1, h2;
        public readonly ECATHotConnectGroup Group;

        public Network()
        {
            var m = Host.Master;
            c1 = Host.Add(m.SlavesList, "TC100");
            t1 = Host.Add(m.SlavesList, "TT8");
            t2 = Host.Add(m.SlavesList, "TT8");
            j = Host.Add(c1.GetSubNetwork(ECATPortNum.C), "TJ4");
            d = Host.Add(j.GetSubNetwork(ECATPortNum.D), "TJ4");
            c2 = Host.Add(j.GetSubNetwork(ECATPortNum.C), "TC100");
            Group = Host.Factory.CreateHotConnectGroup("HC1");
            m.AddHotConnectGroup(Group);
            h1 = Host.Add(Group, "TC100");
            h2 = Host.Add(Group, "TT8");
            var su = new ECATSyncUnit("HC1");
            m.AddSyncUnit(su);
            h1.SyncUnitAssignList[0].SyncUnit = su;
            h2.SyncUnitAssignList[0].SyncUnit = su;
            m.UpdateSlaveAddresses();
        }

        public ECATSlave[] All => new[] { c1, t1, t2, j, d, c2, h1, h2 };
    }
}
