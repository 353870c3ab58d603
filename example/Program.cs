/*
 * Sets up an ECATCfg factory with a console logger and a catalog folder under OUTDIR, imports
 * every device of the ESI file, then builds one master whose slaves are looked up by vendor,
 * product and revision. The master is validated and then written out three ways: the ENI file, the
 * topology files and a DataContract XML copy. With --online it then connects, scans and compares
 * the network. The exit code tells where it stopped: 1 usage, 2 master or slave setup, 3
 * validation, 4 online connect, 0 success.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using ECATCfg;

namespace Example
{
	/// <summary>
	/// Does the host IDE's part for ECATCfg: factory, logger, catalog, ESI import, a project with one
	/// master, slaves from the catalog, validation, ENI and topology output, the stored master and,
	/// with --online, a scan of the network compared with the configuration.
	///   Example ESIFILE OUTDIR VENDOR:PRODUCT:REVISION... [--master NAME] [--online COMMCONF]
	/// </summary>
	class Program
	{
		class ConsoleLogger : ILogger
		{
			public void PrintMessage(string msg, enuLogLevels level)
			{
				Console.WriteLine(level + ": " + msg);
			}
		}

		/// <summary>Takes every device of the ESI file and overwrites existing templates.</summary>
		class TakeAllFilter : IImportESIFilter
		{
			public ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo)
			{
				return esiInfo.Descriptions.Devices;
			}

			public bool ConfirmDlg(string msg, bool alert)
			{
				return true;
			}
		}

		/// <summary>
		/// A "0x" prefix in any case means hex, so "0x10" gives 16 and "10" gives 10; any other
		/// text throws from UInt32.Parse, and Main does not catch it.
		/// </summary>
		static uint ParseNumber(string s)
		{
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return UInt32.Parse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return UInt32.Parse(s, CultureInfo.InvariantCulture);
		}

		static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: Example ESIFILE OUTDIR VENDOR:PRODUCT:REVISION... [--master NAME] [--online COMMCONF]");
				return 1;
			}
			string outDir = Directory.CreateDirectory(args[1]).FullName;
			string catalogDir = Directory.CreateDirectory(Path.Combine(outDir, "catalog")).FullName;
			string masterName = "Master1";
			string commConf = null;

			ECATFactory factory = new ECATFactory();
			factory.Logger = new ConsoleLogger();
			factory.SetCatalog(CatalogManager.Catalog.Create(), catalogDir);
			Console.WriteLine("Imported {0} device template(s) from {1}", factory.ImportESI(args[0], new TakeAllFilter()), args[0]);

			ECATPrj project = factory.CreateProject();
			// Stops one short of the end so every option has a value after it; a trailing
			// "--master" with no name is ignored. Options are only searched from the fourth
			// argument on.
			for (int i = 3; i < args.Length - 1; i++)
			{
				if (args[i] == "--master")
					masterName = args[i + 1];
				else if (args[i] == "--online")
					commConf = args[i + 1];
			}
			ECATMaster master;
			try
			{
				master = project.CreateMaster(masterName);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
				return 2;
			}

			// Device arguments run from the third argument up to the first one starting with "--",
			// so all devices must come before the options. Each needs three colon-separated parts,
			// or the lookup below throws.
			for (int i = 2; i < args.Length && !args[i].StartsWith("--"); i++)
			{
				string[] ids = args[i].Split(':');
				string fileName = factory.QueryCatalogForDeviceTemplate(ParseNumber(ids[0]), ParseNumber(ids[1]), ParseNumber(ids[2]), null);
				if (fileName == null)
				{
					Console.WriteLine("Device {0} not found in the catalog", args[i]);
					return 2;
				}
				ECATSlave slave = new ECATSlave(factory.LoadDeviceTemplate(fileName));
				if (!master.SlavesList.AddSlave(slave))
				{
					Console.WriteLine("Device {0} not added: {1}", args[i], master.SlavesList.LastResult);
					return 2;
				}
				Console.WriteLine("Added slave {0} ({1})", slave.Name, slave.Template.Description);
			}
			// Runs once, after every slave has been added.
			master.UpdateSlaveAddresses();

			ECATError error = master.Validate();
			Console.WriteLine("Validate: {0}", error.Code);
			if (error.Code != ECATErrorCode.OK)
				return 3;

			string eniFile = Path.Combine(outDir, masterName + "_ENI.xml");
			master.WriteENI(eniFile);
			master.WriteTopologyXML(outDir);
			Console.WriteLine("Wrote {0} and the topology into {1}", eniFile, outDir);

			string storeFile = Path.Combine(outDir, masterName + ".xml");
			// The using block disposes the writer, which is what flushes the stored master to the
			// file.
			using (XmlWriter writer = XmlWriter.Create(storeFile))
				new DataContractSerializer(typeof(ECATMaster)).WriteObject(writer, master);
			Console.WriteLine("Stored the master in {0}", storeFile);

			if (commConf != null)
			{
				// Mode and communication settings are set before OnlineConnect, which reads them.
				master.OnlineMode = ECATOnlineMode.ecatOnlineRemote;
				master.OnlineCommConf = commConf;
				ECATOnlineResult res = master.OnlineConnect();
				Console.WriteLine("Connect: {0}", res);
				if (res != ECATOnlineResult.Ok)
					return 4;
				ECATMaster scanned;
				ECATScanNetworkResult scan = master.ScanNetworkAndCompare(out scanned);
				Console.WriteLine("Scan and compare: {0}", scan);
				// The scan can leave scanned null, so it is checked before listing.
				if (scanned != null)
					foreach (ECATSlave slave in scanned.GetAllSlaves(false))
						Console.WriteLine("  scanned slave {0} ({1})", slave.Name, slave.Template.Description);
				master.OnlineDisconnect();
			}
			return 0;
		}
	}
}
