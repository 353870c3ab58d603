using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A device template: an ESI file that describes one device (the first of its Devices), read
	/// with XmlSerializer. Slaves are created from templates. Stored by file name only; a template
	/// read back reloads its file.
	/// </summary>
	[ProgId("ECATCfg.ECATDeviceTemplate")]
	[Guid("1CBCFC5C-4765-4DC1-BBB5-C4C6EADDC05A")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATDeviceTemplate
	{
		[DataMember(Name = "FileName")]
		string m_fileName;

		ESIFile.EtherCATInfo m_esiInfo;
		ESIFile.EtherCATInfoDescriptionsDevice m_esiDevice;
		ECATPort[] m_ports;
		ECATPortNum m_outPortNum;

		internal ECATDeviceTemplate(ECATFactory factory, string fileName)
		{
			m_fileName = fileName;
			Load();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			Load();
		}

		void Load()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ESIFile.EtherCATInfo));
			using (FileStream fs = File.OpenRead(m_fileName))
				m_esiInfo = (ESIFile.EtherCATInfo)serializer.Deserialize(fs);
			m_esiDevice = m_esiInfo.Descriptions.Devices[0];

			// One port per character of Physics, in port order A..D; a blank marks an unused
			// port. The output port, which continues the slave's own list, is the first used
			// port after A; devices without one end their list.
			string physics = m_esiDevice.Physics ?? "";
			int numPorts = Math.Min(physics.Length, 4);
			m_ports = new ECATPort[numPorts];
			m_outPortNum = ECATPortNum.Invalid;
			for (int i = 0; i < numPorts; i++)
			{
				ECATPortType type = (physics[i] == ' ') ? ECATPortType.Unused : (ECATPortType)physics[i];
				string label = (m_esiDevice.Info != null && m_esiDevice.Info.Port != null && i < m_esiDevice.Info.Port.Length && !String.IsNullOrEmpty(m_esiDevice.Info.Port[i].Label))
					? m_esiDevice.Info.Port[i].Label : ((ECATPortNum)i).ToString();
				m_ports[i] = new ECATPort((ECATPortNum)i, type, label);
				if (i > 0 && type != ECATPortType.Unused && m_outPortNum == ECATPortNum.Invalid)
					m_outPortNum = (ECATPortNum)i;
			}
		}

		public UInt32 VendorID
		{
			get { return (UInt32)Utils.FromHexDec(m_esiInfo.Vendor.Id); }
		}

		public UInt32 ProductCode
		{
			get { return (UInt32)Utils.FromHexDec(m_esiDevice.Type.ProductCode); }
		}

		public UInt32 RevisionNo
		{
			get { return (UInt32)Utils.FromHexDec(m_esiDevice.Type.RevisionNo); }
		}

		/// <summary>
		/// Vendor, product code and revision as one text, e.g. "00000002:044C2C52:00110000".
		/// </summary>
		public string VendorProductRevision
		{
			get { return String.Format("{0:X8}:{1:X8}:{2:X8}", VendorID, ProductCode, RevisionNo); }
		}

		public string DeviceID
		{
			get { return VendorProductRevision; }
		}

		public string VendorName
		{
			get { return m_esiInfo.Vendor.Name.GetLang("1033"); }
		}

		/// <summary>
		/// The device type, e.g. "EL1008"; new slaves are named after it.
		/// </summary>
		public string Caption
		{
			get { return m_esiDevice.Type.Value; }
		}

		public string Description
		{
			get { return m_esiDevice.Name.GetLang("1033"); }
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		public string FullFileName
		{
			get { return Path.GetFullPath(m_fileName); }
		}

		/// <summary>
		/// The icon file named by the device, relative to the template's folder; empty when the
		/// device names none.
		/// </summary>
		public string IconFileName
		{
			get
			{
				if (m_esiDevice.Item is string && (m_esiDevice.ItemElementName == ESIFile.ItemChoiceType6.Image16x14 || m_esiDevice.ItemElementName == ESIFile.ItemChoiceType6.ImageFile16x14))
					return (string)m_esiDevice.Item;
				return "";
			}
		}

		[ComVisible(false)]
		public ECATPort[] Ports
		{
			get { return m_ports; }
		}

		public ECATPortNum OutPortNum
		{
			get { return m_outPortNum; }
		}

		internal ESIFile.EtherCATInfoDescriptionsDevice ESIDevice
		{
			get { return m_esiDevice; }
		}

		/// <summary>
		/// The template's content; its EtherCATconfig is the Descriptions of the file.
		/// </summary>
		internal ECATDeviceTemplate PCTContent
		{
			get { return this; }
		}

		internal ESIFile.EtherCATInfoDescriptions EtherCATconfig
		{
			get { return m_esiInfo.Descriptions; }
		}

		internal ESIFile.ModuleType GetESIModule(uint moduleIdent)
		{
			if (m_esiInfo.Descriptions.Modules == null)
				return null;
			return m_esiInfo.Descriptions.Modules.FirstOrDefault(item => (uint)Utils.FromHexDec(item.Type.ModuleIdent) == moduleIdent);
		}

		internal ESIFile.SlotType[] GetESISlots()
		{
			return (m_esiDevice.Slots != null) ? m_esiDevice.Slots.Slot : null;
		}
	}
}
