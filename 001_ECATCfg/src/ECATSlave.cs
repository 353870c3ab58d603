using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A slave of the network, created from a device template. It sits in a slaves list (its
	/// Parent) and has one sub-network per port other than its input port A and its template's
	/// output port.
	/// </summary>
	[ProgId("ECATCfg.ECATSlave")]
	[Guid("0C5D5D63-44D1-4362-A654-533570245B6A")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATSlave : INotifyPropertyChanged, IParentHierarchy
	{
		#region attributes
		[DataMember(Name = "Template")]
		ECATDeviceTemplate m_template;

		[DataMember(Name = "Name")]
		string m_name;

		[DataMember(Name = "Enabled")]
		bool m_enabled;

		[DataMember(Name = "Parent")]
		ECATSlavesList m_parent;

		[DataMember(Name = "PhysAddr")]
		UInt16 m_physAddr;

		[DataMember(Name = "ManualPhysAddr")]
		bool m_manualPhysAddr;

		[DataMember(Name = "SubNetworks")]
		List<ECATSlavesList> m_subNetworks;

		[DataMember(Name = "CheckIdentification")]
		bool m_checkIdentification;

		[DataMember(Name = "IdentificationAdo")]
		UInt16 m_identificationAdo;

		[DataMember(Name = "SyncUnitAssignList")]
		List<ECATSyncUnitAssign> m_syncUnitAssignList;

		[DataMember(Name = "AssignLocalCyclicUnit")]
		bool m_assignLocalCyclicUnit;

		[DataMember(Name = "ProcessingOrder")]
		int m_processingOrder;

		[DataMember(Name = "DCEnabled")]
		bool m_DCEnabled;

		[DataMember(Name = "Sync1Enable")]
		bool m_sync1Enable;

		[DataMember(Name = "Sync1CycleTime")]
		int m_sync1CycleTime;

		[DataMember(Name = "Sync1ShiftTime")]
		int m_sync1ShiftTime;

		/// <summary>
		/// Set by UpdateSlaveAddresses and by the network walk of GetAllEnabledSlaves; not stored.
		/// </summary>
		UInt16 m_autoIncrAddr;
		ECATPortNum m_prevPortNum = ECATPortNum.Invalid;
		int m_prevPhysAddr = -1;
		ECATPortNum m_topologyPrevPortNum = ECATPortNum.Invalid;
		string m_topologyPrevName;

		[DataMember(Name = "SyncManagers")]
		List<ECATSyncManager> m_syncManagers;

		[DataMember(Name = "Fmmus")]
		List<ECATFmmu> m_fmmus;

		[DataMember(Name = "PDOs")]
		List<ECATPDO> m_PDOs;

		[DataMember(Name = "CoeInitCmds")]
		List<ECATCoeInitCmd> m_coeInitCmds;
		#endregion attributes

		/// <summary>
		/// A new, enabled slave of the template, in no list and without a name: it is named after
		/// its template when added to a list of a master.
		/// </summary>
		public ECATSlave(ECATDeviceTemplate template)
		{
			if (template == null)
				throw new ArgumentNullException("template");
			m_template = template;
			m_enabled = true;
			m_subNetworks = new List<ECATSlavesList>();
			foreach (ECATPort port in template.Ports)
			{
				if (port.PortNum != ECATPortNum.A && port.PortNum != template.OutPortNum && port.PortType != ECATPortType.Unused)
					m_subNetworks.Add(new ECATSlavesList(port.PortNum, this));
			}
			m_syncUnitAssignList = CreateSyncUnitAssignList();
			CreateProcessData(null);
		}

		private ECATSlave(ECATSlave src, ECATSlavesList newParent, SlaveCloneType cloneType)
		{
			m_template = src.m_template;
			m_parent = newParent;
			m_enabled = src.m_enabled;
			if (cloneType.HasFlag(SlaveCloneType.IncludeName))
				m_name = src.m_name;
			if (cloneType.HasFlag(SlaveCloneType.IncludeManualAddr) && src.m_manualPhysAddr)
			{
				m_manualPhysAddr = true;
				m_physAddr = src.m_physAddr;
			}
			m_checkIdentification = src.m_checkIdentification;
			m_identificationAdo = src.m_identificationAdo;
			m_assignLocalCyclicUnit = src.m_assignLocalCyclicUnit;
			m_processingOrder = src.m_processingOrder;
			m_DCEnabled = src.m_DCEnabled;
			m_sync1Enable = src.m_sync1Enable;
			m_sync1CycleTime = src.m_sync1CycleTime;
			m_sync1ShiftTime = src.m_sync1ShiftTime;

			m_subNetworks = new List<ECATSlavesList>();
			foreach (ECATSlavesList subNetwork in src.m_subNetworks)
				m_subNetworks.Add(subNetwork.Clone2(this, cloneType));

			if (cloneType.HasFlag(SlaveCloneType.IncludeSUAssign))
			{
				m_syncUnitAssignList = new List<ECATSyncUnitAssign>();
				foreach (ECATSyncUnitAssign assign in src.m_syncUnitAssignList)
					m_syncUnitAssignList.Add(assign.Clone(this));
			}
			else
				m_syncUnitAssignList = CreateSyncUnitAssignList();
			CreateProcessData(cloneType.HasFlag(SlaveCloneType.IncludePDOs) ? src : null);
		}

		/// <summary>
		/// One assignment per sync unit of the device (at least one), none assigned yet.
		/// </summary>
		List<ECATSyncUnitAssign> CreateSyncUnitAssignList()
		{
			int count = (m_template.ESIDevice.Su != null) ? Math.Max(1, m_template.ESIDevice.Su.Length) : 1;
			List<ECATSyncUnitAssign> ret = new List<ECATSyncUnitAssign>();
			for (int i = 0; i < count; i++)
				ret.Add(new ECATSyncUnitAssign(this, i));
			return ret;
		}

		/// <summary>
		/// A copy in no list. A full copy keeps everything; otherwise the copy gets a new name
		/// where it is added, and no manual address or sync unit assignment.
		/// </summary>
		public ECATSlave Clone(bool fullCopy)
		{
			return Clone2(null, fullCopy ? SlaveCloneType.Full : SlaveCloneType.Reduced);
		}

		internal ECATSlave Clone2(ECATSlavesList newParent, SlaveCloneType cloneType)
		{
			return new ECATSlave(this, newParent, cloneType);
		}

		#region network
		public ECATDeviceTemplate Template
		{
			get { return m_template; }
		}

		public IParentHierarchy Parent
		{
			get { return m_parent; }
			internal set { m_parent = (ECATSlavesList)value; }
		}

		public ECATMaster Master
		{
			get { return (m_parent != null) ? m_parent.Master : null; }
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				if (String.IsNullOrEmpty(value))
					throw new ArgumentNullException("value", "Empty name");
				if (value == m_name)
					return;
				ECATMaster master = Master;
				if (master != null && !master.IsValidSlaveName(value, master.GetExistingSlaveNames()))
					throw new ArgumentException("Invalid slave name", "value");
				SetProperty(ref m_name, value);
			}
		}

		internal void SetGeneratedName(string name)
		{
			m_name = name;
			NotifyPropertyChanged("Name");
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { SetProperty(ref m_enabled, value); }
		}

		/// <summary>
		/// Devices marked Invisible in their description (the boxes of hot-connect groups) take no
		/// address and are left out of Validate.
		/// </summary>
		public bool Invisible
		{
			get { return m_template.ESIDevice.InvisibleSpecified && m_template.ESIDevice.Invisible; }
		}

		/// <summary>
		/// Setting an address makes it manual: UpdateSlaveAddresses keeps it. It must not be used
		/// by another enabled slave of the master.
		/// </summary>
		public UInt16 PhysAddr
		{
			get { return m_physAddr; }
			set
			{
				ECATMaster master = Master;
				if (value != m_physAddr && master != null && !master.IsValidPhysAddr(value))
					throw new ArgumentException("Invalid physical address", "value");
				SetProperty(ref m_physAddr, value);
				ManualPhysAddr = true;
			}
		}

		public bool ManualPhysAddr
		{
			get { return m_manualPhysAddr; }
			set { SetProperty(ref m_manualPhysAddr, value); }
		}

		public UInt16 AutoIncrAddr
		{
			get { return m_autoIncrAddr; }
		}

		internal void ForcePhysAddr(UInt16 addr)
		{
			if (m_physAddr == addr)
				return;
			m_physAddr = addr;
			NotifyPropertyChanged("PhysAddr");
		}

		internal void ForceAutoIncrAddr(UInt16 addr)
		{
			if (m_autoIncrAddr == addr)
				return;
			m_autoIncrAddr = addr;
			NotifyPropertyChanged("AutoIncrAddr");
		}

		[ComVisible(false)]
		public ReadOnlyCollection<ECATSlavesList> SubNetworks
		{
			get { return m_subNetworks.AsReadOnly(); }
		}

		public ECATSlavesList GetSubNetwork(ECATPortNum portNum)
		{
			return m_subNetworks.Find(item => item.PortNum == portNum);
		}

		internal ECATPortType GetPortType(ECATPortNum portNum)
		{
			ECATPort[] ports = m_template.Ports;
			if (portNum < 0 || (int)portNum >= ports.Length)
				return ECATPortType.Unused;
			return ports[(int)portNum].PortType;
		}

		/// <summary>
		/// The port of the previous slave this one is connected to, and that slave's physical
		/// address (Invalid and -1 for the first slave of the master).
		/// </summary>
		public void GetPreviousPort(out ECATPortNum portNum, out int prevPhysAddr)
		{
			portNum = m_prevPortNum;
			prevPhysAddr = m_prevPhysAddr;
		}

		internal void SetPreviousPort(ECATPortNum portNum, int prevPhysAddr)
		{
			m_prevPortNum = portNum;
			m_prevPhysAddr = prevPhysAddr;
		}

		/// <summary>
		/// As GetPreviousPort, with the previous slave's name ("Master" or the hot-connect group's
		/// name for a first slave).
		/// </summary>
		public void GetTopologyPreviousPort(out ECATPortNum portNum, out string prevName)
		{
			portNum = m_topologyPrevPortNum;
			prevName = m_topologyPrevName;
		}

		internal void SetTopologyPreviousPort(ECATPortNum portNum, string prevName)
		{
			m_topologyPrevPortNum = portNum;
			m_topologyPrevName = prevName;
		}

		/// <summary>
		/// Walks the enabled slaves after this one in frame processing order, setting their
		/// previous ports. A frame leaving this slave goes out of its ports in the order D, B, C
		/// (an ESC forwards 0 -> 3 -> 1 -> 2): the sub-network on a port, or, on the output port,
		/// the rest of this slave's list from nextIdx on. Disabled slaves are skipped with their
		/// sub-networks.
		/// </summary>
		internal void DoActionOnAllEnabledSlaves(int nextIdx, Action<ECATSlave> action)
		{
			foreach (ECATPortNum portNum in new ECATPortNum[] { ECATPortNum.D, ECATPortNum.B, ECATPortNum.C })
			{
				ECATSlavesList list = (portNum == m_template.OutPortNum) ? m_parent : GetSubNetwork(portNum);
				if (list == null)
					continue;
				int idx;
				ECATSlave next = list.FindNextEnabledSlave((list == m_parent) ? nextIdx : 0, out idx);
				if (next == null)
					continue;
				next.SetPreviousPort(portNum, m_physAddr);
				next.SetTopologyPreviousPort(portNum, m_name);
				action(next);
				next.DoActionOnAllEnabledSlaves(idx, action);
			}
		}

		public ECATHotConnectGroup GetParentHotConnectGroup()
		{
			IParentHierarchy p = m_parent;
			while (p != null && !(p is ECATHotConnectGroup))
				p = p.Parent;
			return (ECATHotConnectGroup)p;
		}

		public bool CheckIdentification
		{
			get { return m_checkIdentification; }
			set { SetProperty(ref m_checkIdentification, value); }
		}

		/// <summary>
		/// Register read for the identification check.
		/// </summary>
		public UInt16 IdentificationAdo
		{
			get { return m_identificationAdo; }
			set { SetProperty(ref m_identificationAdo, value); }
		}

		public int ProcessingOrder
		{
			get { return m_processingOrder; }
			set { SetProperty(ref m_processingOrder, value); }
		}
		#endregion network

		#region sync units and DC
		[ComVisible(false)]
		public ReadOnlyCollection<ECATSyncUnitAssign> SyncUnitAssignList
		{
			get { return m_syncUnitAssignList.AsReadOnly(); }
		}

		public bool AssignLocalCyclicUnit
		{
			get { return m_assignLocalCyclicUnit; }
			set { SetProperty(ref m_assignLocalCyclicUnit, value); }
		}

		public bool DCEnabled
		{
			get { return m_DCEnabled; }
			set { SetProperty(ref m_DCEnabled, value); }
		}

		public bool Sync1Enable
		{
			get { return m_sync1Enable; }
			set { SetProperty(ref m_sync1Enable, value); }
		}

		public int Sync1CycleTime
		{
			get { return m_sync1CycleTime; }
			set { SetProperty(ref m_sync1CycleTime, value); }
		}

		public int Sync1ShiftTime
		{
			get { return m_sync1ShiftTime; }
			set { SetProperty(ref m_sync1ShiftTime, value); }
		}

		internal int GetSUCycleTimeForDC(int taskCycleTime)
		{
			throw new NotImplementedException("[E] ECATSlave.GetSUCycleTimeForDC");
		}

		internal void CalcDCTimings(int cycleTime, int shiftTime, out int sync0CycleTime, out int sync0ShiftTime, out int sync1CycleTime, out int sync1ShiftTime)
		{
			throw new NotImplementedException("[E] ECATSlave.CalcDCTimings");
		}
		#endregion sync units and DC

		#region process data and ENI
		/// <summary>
		/// Sync managers and FMMUs from the device description; the PDOs and CoE init commands of
		/// src, or else of the description (each PDO assigned as AddPDO does).
		/// </summary>
		void CreateProcessData(ECATSlave src)
		{
			ESIFile.EtherCATInfoDescriptionsDevice dev = m_template.ESIDevice;
			m_syncManagers = new List<ECATSyncManager>();
			if (dev.Sm != null)
				for (int i = 0; i < dev.Sm.Length; i++)
					m_syncManagers.Add(new ECATSyncManager(this, i, dev.Sm[i]));

			// An FMMU without an Sm attribute takes the next sync manager of its kind (a mailbox
			// state FMMU the MBoxIn one).
			m_fmmus = new List<ECATFmmu>();
			if (dev.Fmmu != null)
				for (int i = 0; i < dev.Fmmu.Length; i++)
				{
					ECATFmmuType type;
					if (!Enum.TryParse((dev.Fmmu[i].Value ?? "").Trim(), out type))
						continue; // unused
					ECATSyncManager sm;
					if (dev.Fmmu[i].SmSpecified)
						sm = GetSyncManager(dev.Fmmu[i].Sm);
					else
					{
						ECATSyncManType smType = (type == ECATFmmuType.Outputs) ? ECATSyncManType.Outputs : (type == ECATFmmuType.Inputs) ? ECATSyncManType.Inputs : ECATSyncManType.MBoxIn;
						sm = m_syncManagers.Where(item => item.Type == smType).ElementAtOrDefault(m_fmmus.Count(item => item.Type == type));
					}
					m_fmmus.Add(new ECATFmmu(this, i, type, sm, dev.Fmmu[i].SuSpecified ? dev.Fmmu[i].Su : 0));
				}

			m_PDOs = new List<ECATPDO>();
			m_coeInitCmds = new List<ECATCoeInitCmd>();
			if (src != null)
			{
				foreach (ECATPDO pdo in src.m_PDOs)
					m_PDOs.Add(pdo.Clone(this));
				foreach (ECATCoeInitCmd cmd in src.m_coeInitCmds)
					m_coeInitCmds.Add(cmd.Clone(this));
				return;
			}
			if (dev.RxPdo != null)
				foreach (ESIFile.PdoType esiPdo in dev.RxPdo)
					AddPDO(new ECATPDO(this, esiPdo, ECATPDODirection.Rx, null));
			if (dev.TxPdo != null)
				foreach (ESIFile.PdoType esiPdo in dev.TxPdo)
					AddPDO(new ECATPDO(this, esiPdo, ECATPDODirection.Tx, null));
			if (IsCoESupported && dev.Mailbox.CoE.InitCmd != null)
				foreach (ESIFile.DeviceTypeMailboxCoEInitCmd esiCmd in dev.Mailbox.CoE.InitCmd)
					m_coeInitCmds.Add(new ECATCoeInitCmd(this, esiCmd));
		}

		[ComVisible(false)]
		public IEnumerable<ECATSyncManager> SyncManagersList
		{
			get { return m_syncManagers; }
		}

		internal ECATSyncManager GetSyncManager(int index)
		{
			return (index >= 0 && index < m_syncManagers.Count) ? m_syncManagers[index] : null;
		}

		[ComVisible(false)]
		public ReadOnlyCollection<ECATPDO> PDOList
		{
			get { return m_PDOs.AsReadOnly(); }
		}

		/// <summary>
		/// Adds a PDO (of the device or of a module, see the ECATPDO constructor). It is assigned
		/// to the sync manager its description names unless an assigned PDO excludes it or is
		/// excluded by it.
		/// </summary>
		internal void AddPDO(ECATPDO pdo)
		{
			if (!m_PDOs.Exists(item => item.Sm != null && item.ConflictsWith(pdo)))
				pdo.Sm = GetSyncManager(pdo.DefaultSm);
			m_PDOs.Add(pdo);
			SetModifiedFlag();
		}

		/// <summary>
		/// Removes the PDOs that match, e.g. those of a slot (pdo.SlotIdx == slot.SlaveSlotIdx).
		/// </summary>
		internal int RemovePDOs(Predicate<ECATPDO> match)
		{
			int n = m_PDOs.RemoveAll(match);
			if (n != 0)
				SetModifiedFlag();
			return n;
		}

		/// <summary>
		/// The CoE init commands written into the ENI: the description's first, then those added.
		/// </summary>
		[ComVisible(false)]
		public ReadOnlyCollection<ECATCoeInitCmd> CoeInitCmdsList
		{
			get { return m_coeInitCmds.AsReadOnly(); }
		}

		internal void InsertCoeInitCmd(ECATCoeInitCmd initCmd)
		{
			initCmd.Parent = this;
			m_coeInitCmds.Add(initCmd);
			SetModifiedFlag();
		}

		internal int RemoveCoeInitCmds(Predicate<ECATCoeInitCmd> match)
		{
			int n = m_coeInitCmds.RemoveAll(match);
			if (n != 0)
				SetModifiedFlag();
			return n;
		}

		/// <summary>
		/// Bits of the PDOs assigned to the sync manager.
		/// </summary>
		internal int GetSmBitLength(ECATSyncManager sm)
		{
			int len = 0;
			foreach (ECATPDO pdo in m_PDOs)
				if (pdo.Sm == sm)
					len += pdo.BitLength;
			return len;
		}

		internal List<ECATPDO> GetSortedPDOList()
		{
			throw new NotImplementedException("[E] ECATSlave.GetSortedPDOList");
		}

		internal void GetAllocationUnits(ECATTask lowestTask, List<ENIFrameAllocItem> cyclicCmds, List<ECATFmmu> allocFmmus)
		{
			throw new NotImplementedException("[E] ECATSlave.GetAllocationUnits");
		}

		internal ENIFile.EtherCATConfigConfigSlave GenerateENISlaveCfg(bool isRefClock, int cycleTime, int inputShiftTime, bool alwaysReadIdentInfo)
		{
			throw new NotImplementedException("[E] ECATSlave.GenerateENISlaveCfg");
		}
		#endregion process data and ENI

		#region dictionary, slots and modules
		public bool IsCoESupported
		{
			get { return m_template.ESIDevice.Mailbox != null && m_template.ESIDevice.Mailbox.CoE != null; }
		}

		public ECATDictObject[] GetDictObjects(ECATDictObjectFilter filter)
		{
			throw new NotImplementedException("[F] ECATSlave.GetDictObjects");
		}

		public ECATDictObject FindDictObject(int index, int? subindex)
		{
			throw new NotImplementedException("[F] ECATSlave.FindDictObject");
		}

		public bool AddCoeInitCmd(ECATCoeInitCmd initCmd)
		{
			throw new NotImplementedException("[F] ECATSlave.AddCoeInitCmd");
		}

		public int SlotsCount
		{
			get
			{
				if (m_template.GetESISlots() == null)
					return 0;
				throw new NotImplementedException("[F] ECATSlave.SlotsCount");
			}
		}

		/// <summary>
		/// The first slot with fewer modules than it needs, or null.
		/// </summary>
		internal ECATSlot ValidateSlots()
		{
			if (m_template.GetESISlots() == null)
				return null;
			throw new NotImplementedException("[F] ECATSlave.ValidateSlots");
		}

		/// <summary>
		/// Removes the modules and PDOs a new slave gets from its template.
		/// </summary>
		internal void ClearSubDevices()
		{
			throw new NotImplementedException("[F] ECATSlave.ClearSubDevices");
		}

		internal void AddModule(ESIFile.ModuleType esiModule, ECATSlot slot)
		{
			throw new NotImplementedException("[F] ECATSlave.AddModule");
		}

		internal void RemoveModule(ESIFile.ModuleType esiModule, ECATSlot slot)
		{
			throw new NotImplementedException("[F] ECATSlave.RemoveModule");
		}
		#endregion dictionary, slots and modules

		#region online
		/// <summary>
		/// Last CoE emergency of the slave as the master runtime reports it.
		/// </summary>
		public class ECATSlaveEmergency
		{
			public UInt32 errorCnt;
			public UInt16 code;
			public byte reg;
			public byte[] data = new byte[5];
		}

		// The runtime addresses a slave by its auto-increment address.
		public byte[] ReadReg_Array(UInt16 address, UInt16 size)
		{
			return Master.ReadReg_Array(m_autoIncrAddr, address, size);
		}

		public void WriteReg(UInt16 address, UInt16 size, ulong value)
		{
			Master.WriteReg(m_autoIncrAddr, address, size, value);
		}

		public void WriteReg_Array(UInt16 address, UInt16 size, byte[] value)
		{
			Master.WriteReg_Array(m_autoIncrAddr, address, size, value);
		}

		public UInt32 ReadEEPROM(UInt32 address)
		{
			return Master.ReadEEPROM(m_autoIncrAddr, address);
		}

		public void WriteEEPROM(UInt32 address, UInt16 value)
		{
			Master.WriteEEPROM(m_autoIncrAddr, address, value);
		}

		public ECATSlaveEmergency GetSlaveLastEmergency()
		{
			return Master.GetSlaveLastEmergency(m_autoIncrAddr);
		}

		public byte[] ReadSDO_Array(ECATDictObject dictObj)
		{
			throw new NotImplementedException("[G] ECATSlave.ReadSDO_Array");
		}

		public void WriteSDO_Array(ECATDictObject dictObj, byte[] value)
		{
			throw new NotImplementedException("[G] ECATSlave.WriteSDO_Array");
		}
		#endregion online

		internal void SetModifiedFlag()
		{
			ECATMaster master = Master;
			if (master != null)
				master.SetModifiedFlag();
		}

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
		{
			if (Object.Equals(storage, value))
				return false;
			storage = value;
			NotifyPropertyChanged(propertyName);
			SetModifiedFlag();
			return true;
		}
		#endregion // INotifyPropertyChanged
	}
}
