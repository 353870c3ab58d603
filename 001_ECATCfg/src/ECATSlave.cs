using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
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

		[DataMember(Name = "Slots")]
		List<ECATSlot> m_slots;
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
			InitSlots(null);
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
			InitSlots(cloneType.HasFlag(SlaveCloneType.IncludePDOs) ? src : null);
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
		[ComVisible(false)]
		public IEnumerable<ECATSyncManager> SyncManagersList
		{
			get { throw new NotImplementedException("[E] ECATSlave.SyncManagersList"); }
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

		/// <summary>
		/// The objects of the template's profiles (a DictionaryFile is read from the EDS file
		/// beside the template), then those of the modules assigned to the slots, in slot order,
		/// with the slots' index increments.
		/// </summary>
		public ECATDictObject[] GetDictObjects(ECATDictObjectFilter filter)
		{
			List<ECATDictObject> list = new List<ECATDictObject>();
			if (m_template.ESIDevice.Profile != null)
			{
				foreach (ESIFile.DeviceTypeProfile profile in m_template.ESIDevice.Profile)
				{
					if (profile.Item is string)
					{
						EDS.EDSFile eds = ReadDictionaryFile((string)profile.Item);
						ECATDictObject.AppendDictObjectsListFromEDS(list, filter, eds.MandatoryObjects);
						ECATDictObject.AppendDictObjectsListFromEDS(list, filter, eds.OptionalObjects);
						ECATDictObject.AppendDictObjectsListFromEDS(list, filter, eds.ManufacturerObjects);
					}
					else
					{
						List<ECATDictObject> objs = ECATDictObject.GetDictObjectsList(profile, filter, null);
						if (objs != null)
							list.AddRange(objs);
					}
				}
			}
			foreach (ECATSlot slot in m_slots)
			{
				List<ECATDictObject> objs = slot.GetDictObjectsList(filter);
				if (objs != null)
					list.AddRange(objs);
			}
			return list.ToArray();
		}

		/// <summary>
		/// The first object with this index and subindex (null for an object without subindex)
		/// in the order of GetDictObjects, or null.
		/// </summary>
		public ECATDictObject FindDictObject(int index, int? subindex)
		{
			if (m_template.ESIDevice.Profile != null)
			{
				foreach (ESIFile.DeviceTypeProfile profile in m_template.ESIDevice.Profile)
				{
					ECATDictObject obj = null;
					if (profile.Item is string)
					{
						EDS.EDSObject edsObj = ReadDictionaryFile((string)profile.Item).FindDictObject((ushort)index, (ushort?)subindex);
						if (edsObj != null)
							obj = new ECATDictObject(edsObj);
					}
					else
						obj = ECATDictObject.FindDictObject(profile, index, subindex, null);
					if (obj != null)
						return obj;
				}
			}
			foreach (ECATSlot slot in m_slots)
			{
				ECATDictObject obj = slot.FindDictObject(index, subindex);
				if (obj != null)
					return obj;
			}
			return null;
		}

		EDS.EDSFile ReadDictionaryFile(string fileName)
		{
			return new EDS.EDSFile(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_template.FullFileName), fileName));
		}

		public bool AddCoeInitCmd(ECATCoeInitCmd initCmd)
		{
			throw new NotImplementedException("[F] ECATSlave.AddCoeInitCmd");
		}

		/// <summary>
		/// Each slot of the template is there as often as its MaxInstances says, numbered in
		/// template order; a new slave gets each slot's default module.
		/// </summary>
		void InitSlots(ECATSlave src)
		{
			m_slots = new List<ECATSlot>();
			if (src != null)
			{
				foreach (ECATSlot slot in src.m_slots)
					m_slots.Add(slot.Clone(this));
				return;
			}
			ESIFile.SlotType[] esiSlots = m_template.GetESISlots();
			if (esiSlots == null)
				return;
			for (int i = 0; i < esiSlots.Length; i++)
			{
				for (int n = Utils.FromHexDec(esiSlots[i].MaxInstances); n > 0; n--)
					m_slots.Add(new ECATSlot(this, m_slots.Count, i));
			}
			foreach (ECATSlot slot in m_slots)
				slot.AssignedModuleIdent = slot.GetDefaultModuleIdent();
		}

		[ComVisible(false)]
		public ReadOnlyCollection<ECATSlot> Slots
		{
			get { return m_slots.AsReadOnly(); }
		}

		public int SlotsCount
		{
			get { return m_slots.Count; }
		}

		/// <summary>
		/// The slots by slot group, in the order the groups first appear; slots of no group form
		/// the group -1.
		/// </summary>
		public ECATSlotGroup[] SlotGroups
		{
			get
			{
				ESIFile.DeviceTypeSlotsSlotGroupData[] groupsData = (m_template.ESIDevice.Slots != null) ? m_template.ESIDevice.Slots.SlotGroupData : null;
				string pctPath = System.IO.Path.GetDirectoryName(m_template.FullFileName) + System.IO.Path.DirectorySeparatorChar;
				List<ECATSlotGroup> groups = new List<ECATSlotGroup>();
				foreach (ECATSlot slot in m_slots)
				{
					int group = slot.SlotGroup;
					if (!groups.Exists(item => item.Index == group))
						groups.Add(new ECATSlotGroup(group, groupsData, m_slots.FindAll(item => item.SlotGroup == group).ToArray(), pctPath));
				}
				return groups.ToArray();
			}
		}

		/// <summary>
		/// The first slot with fewer modules than it needs, or null.
		/// </summary>
		internal ECATSlot ValidateSlots()
		{
			foreach (ECATSlot slot in m_slots)
			{
				List<ECATSlot> instances = m_slots.FindAll(item => item.ESISlotIdx == slot.ESISlotIdx);
				if (instances.FindAll(item => item.HasAssignedModule()).Count < slot.MinInstances)
					return instances.Find(item => !item.HasAssignedModule());
			}
			return null;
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
