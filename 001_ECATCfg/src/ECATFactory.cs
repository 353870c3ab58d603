using ECATCfgXML;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ECATCfg
{
	/// <summary>
	/// Entry point for the host: it sets the Logger and the device catalog, then creates projects
	/// and loads device templates. Templates are ESI files holding one device, kept in the
	/// catalog folder; the catalog indexes them and answers XPath queries over its index.
	/// </summary>
	[ProgId("ECATCfg.ECATFactory")]
	[Guid("31F9578D-C14C-4D41-A59B-339D68221398")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ECATFactory
	{
		ILogger m_logger;
		CatalogManager.ICatalogInterface m_catalog;
		string m_catalogPath;
		readonly ECATDeviceTemplatesCache m_templatesCache;

		public ECATFactory()
		{
			m_templatesCache = new ECATDeviceTemplatesCache(this);
		}

		public ILogger Logger
		{
			get { return m_logger; }
			set { m_logger = value; }
		}

		/// <summary>
		/// Folder of the device template files, where ImportESI writes.
		/// </summary>
		public string CatalogPath
		{
			get { return m_catalogPath; }
		}

		/// <summary>
		/// Hands in the host's catalog and lets it index the template files of catalogPath. The
		/// catalog is an object implementing CatalogManager.ICatalogInterface, which is embedded
		/// here as an interop type and so can not be named by the host's code.
		/// </summary>
		public bool SetCatalog(object catalog, string catalogPath)
		{
			m_catalog = (CatalogManager.ICatalogInterface)catalog;
			m_catalogPath = catalogPath;
			return m_catalog.Load(catalogPath);
		}

		public ECATPrj CreateProject()
		{
			return new ECATPrj(this);
		}

		/// <summary>
		/// Loads a template (once per file name); null after logging when the file can not be
		/// read as a template.
		/// </summary>
		public ECATDeviceTemplate LoadDeviceTemplate(string fileName)
		{
			try
			{
				return m_templatesCache.LoadDeviceTemplate(fileName);
			}
			catch (Exception e)
			{
				if (m_logger != null)
					m_logger.PrintMessage("ERROR loading device template " + fileName + ": " + e.Message, enuLogLevels.LEV_ERROR);
				return null;
			}
		}

		/// <summary>
		/// Builds the catalog XPath for a device. The catalog's index holds one
		/// Catalog/Device element per template, with the attributes VendorId, ProductCode and
		/// RevisionNo as decimal numbers and File as the template's full file name; the query
		/// selects the File attributes. A null revision check compares the revision exactly.
		/// </summary>
		internal static string BuildDeviceTemplateXPath(UInt32 vendorID, UInt32 productCode, UInt32 revisionNo, RevisionNoCheckType? revisionCheck)
		{
			string cond = String.Format(CultureInfo.InvariantCulture, "@VendorId={0} and @ProductCode={1}", vendorID, productCode);
			switch (revisionCheck ?? RevisionNoCheckType.EQ)
			{
				case RevisionNoCheckType.EQ:
					cond += String.Format(CultureInfo.InvariantCulture, " and @RevisionNo={0}", revisionNo);
					break;
				case RevisionNoCheckType.LW_EQ:
					cond += String.Format(CultureInfo.InvariantCulture, " and @RevisionNo mod 65536={0}", revisionNo & 0xFFFF);
					break;
				case RevisionNoCheckType.HW_EQ:
					cond += String.Format(CultureInfo.InvariantCulture, " and floor(@RevisionNo div 65536)={0}", revisionNo >> 16);
					break;
			}
			return "/Catalog/Device[" + cond + "]/@File";
		}

		/// <summary>
		/// The file name of the first template the catalog finds for the device, or null.
		/// </summary>
		public string QueryCatalogForDeviceTemplate(UInt32 vendorID, UInt32 productCode, UInt32 revisionNo, RevisionNoCheckType? revisionCheck)
		{
			XPathNodeIterator it = m_catalog.Query(BuildDeviceTemplateXPath(vendorID, productCode, revisionNo, revisionCheck)) as XPathNodeIterator;
			if (it != null && it.MoveNext())
				return it.Current.Value;
			return null;
		}

		/// <summary>
		/// Imports the devices of an ESI file that the filter selects: each becomes a template file
		/// in the catalog folder holding the vendor, the device, its group and the modules of the
		/// file (which the device's slots may take); the files they name are copied beside it.
		/// An existing template is overwritten only after the filter confirms. Returns the number
		/// of templates written; 0 when the filter selects nothing.
		/// </summary>
		public int ImportESI(string esiFileName, IImportESIFilter filter)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ESIFile.EtherCATInfo));
			ESIFile.EtherCATInfo esiInfo;
			using (FileStream fs = File.OpenRead(esiFileName))
				esiInfo = (ESIFile.EtherCATInfo)serializer.Deserialize(fs);

			ESIFile.EtherCATInfoDescriptionsDevice[] devices = filter.SelectDevices(esiFileName, esiInfo);
			if (devices == null)
				return 0;

			int written = 0;
			foreach (ESIFile.EtherCATInfoDescriptionsDevice device in devices)
			{
				string fileName = Path.Combine(m_catalogPath, String.Format("{0:X8}_{1:X8}_{2:X8}.xml",
					(uint)Utils.FromHexDec(esiInfo.Vendor.Id), (uint)Utils.FromHexDec(device.Type.ProductCode), (uint)Utils.FromHexDec(device.Type.RevisionNo)));
				if (File.Exists(fileName) && !filter.ConfirmDlg("Device template " + device.Type.Value + " already exists, overwrite it?\n" + fileName, true))
					continue;

				ESIFile.EtherCATInfo template = new ESIFile.EtherCATInfo();
				template.Vendor = esiInfo.Vendor;
				template.Descriptions = new ESIFile.EtherCATInfoDescriptions();
				if (esiInfo.Descriptions.Groups != null)
					template.Descriptions.Groups = Array.FindAll(esiInfo.Descriptions.Groups, item => item.Type == device.GroupType);
				template.Descriptions.Modules = esiInfo.Descriptions.Modules;
				template.Descriptions.Devices = new ESIFile.EtherCATInfoDescriptionsDevice[] { device };

				using (StreamWriter sw = new StreamWriter(fileName))
				using (NoNamespaceXmlWriter writer = new NoNamespaceXmlWriter(sw))
					serializer.Serialize(writer, template);
				CopyNamedFiles(esiFileName, device, esiInfo.Descriptions.Modules);
				written++;
			}

			if (written != 0)
			{
				m_templatesCache.Reset();
				m_catalog.ResetCache(m_catalogPath);
			}
			return written;
		}

		/// <summary>
		/// Copies the files that the device and the modules name (dictionary file, icon, slot and
		/// module images) from the ESI file's folder into the catalog folder, where the template is
		/// read from. A named file that is not there is skipped.
		/// </summary>
		void CopyNamedFiles(string esiFileName, ESIFile.EtherCATInfoDescriptionsDevice device, ESIFile.EtherCATInfoDescriptionsModule[] modules)
		{
			List<object> named = new List<object> { device.Item };
			if (device.Profile != null)
				named.AddRange(device.Profile.Select(item => item.Item));
			if (device.Slots != null && device.Slots.Slot != null)
				foreach (ESIFile.SlotType slot in device.Slots.Slot)
				{
					named.Add(slot.Item);
					if (slot.Items != null)
						named.AddRange(slot.Items.OfType<ESIFile.SlotTypeModuleClass>().Select(item => item.Item));
				}
			if (device.Slots != null && device.Slots.SlotGroupData != null)
				named.AddRange(device.Slots.SlotGroupData.Select(item => item.Item));
			if (modules != null)
				named.AddRange(modules.Select(item => item.Item));

			string esiFolder = Path.GetDirectoryName(Path.GetFullPath(esiFileName));
			foreach (string name in named.OfType<string>())
				Utils.FileCopyOverwrite(Path.Combine(esiFolder, name), Path.Combine(m_catalogPath, name));
		}

		public ECATCoeInitCmd CreateCoeInitCmdFromDictObj(ECATDictObject dictObj)
		{
			return new ECATCoeInitCmd(dictObj);
		}

		/// <summary>
		/// A hot-connect group in no master; ECATMaster.AddHotConnectGroup joins it to one.
		/// </summary>
		public ECATHotConnectGroup CreateHotConnectGroup(string name)
		{
			return new ECATHotConnectGroup(name);
		}

		/// <summary>
		/// A raw command in no master; ECATMaster.AddRawCmd adds it to one.
		/// </summary>
		public ECATRawCmd CreateRawCmd()
		{
			return new ECATRawCmd();
		}
	}
}
