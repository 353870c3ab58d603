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
			CreateProcessData(null);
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
			CreateProcessData(cloneType.HasFlag(SlaveCloneType.IncludePDOs) ? src : null);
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
		/// A copy in no list. A full copy keeps everything; otherwise the copy keeps the PDOs and
		/// the sync unit assignments, gets a new name where it is added, and no manual address.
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

		/// <summary>
		/// In microseconds, as Sync1ShiftTime; 0 takes the value of the device description.
		/// </summary>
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

		/// <summary>
		/// The cycle time (microseconds) of the fastest task the slave's sync units are
		/// exchanged in; taskCycleTime is the one of the task of unassigned sync units.
		/// </summary>
		internal int GetSUCycleTimeForDC(int taskCycleTime)
		{
			int ret = Int32.MaxValue;
			foreach (ECATSyncUnitAssign assign in m_syncUnitAssignList)
				ret = Math.Min(ret, (assign.Task != null) ? assign.Task.CycleTime : taskCycleTime);
			return ret;
		}

		ECATSyncUnitAssign GetSyncUnitAssign(int su)
		{
			return m_syncUnitAssignList[(su < m_syncUnitAssignList.Count) ? su : 0];
		}

		/// <summary>
		/// The DC operation mode of the description: the first that activates the sync signals.
		/// </summary>
		ESIFile.DeviceTypeDCOpMode GetDCOpMode()
		{
			ESIFile.DeviceTypeDC dc = m_template.ESIDevice.Dc;
			if (dc == null || dc.OpMode == null)
				return null;
			return dc.OpMode.FirstOrDefault(item => Utils.FromHexDec(item.AssignActivate) != 0);
		}

		/// <summary>
		/// The SYNC timings in ns, from the cycle time and the inputs shift time (ns) and the
		/// DC operation mode: SYNC0 runs at the cycle time times the mode's factor (a negative
		/// factor divides; without a factor the mode's own cycle time, if any) and is shifted by
		/// the mode's shift, plus the inputs shift time for an input shift. SYNC1 (when enabled)
		/// takes Sync1CycleTime and Sync1ShiftTime, or where they are 0 the mode's (its cycle
		/// factor multiplies the SYNC0 cycle).
		/// </summary>
		internal void CalcDCTimings(int cycleTime, int shiftTime, out int sync0CycleTime, out int sync0ShiftTime, out int sync1CycleTime, out int sync1ShiftTime)
		{
			ESIFile.DeviceTypeDCOpMode opMode = GetDCOpMode();
			sync0CycleTime = cycleTime;
			sync0ShiftTime = 0;
			sync1CycleTime = 0;
			sync1ShiftTime = 0;
			if (opMode != null && opMode.CycleTimeSync0 != null)
			{
				int factor = opMode.CycleTimeSync0.FactorSpecified ? opMode.CycleTimeSync0.Factor : 0;
				if (factor != 0)
					sync0CycleTime = (factor > 0) ? cycleTime * factor : cycleTime / -factor;
				else if (opMode.CycleTimeSync0.Value != 0)
					sync0CycleTime = opMode.CycleTimeSync0.Value;
			}
			if (opMode != null && opMode.ShiftTimeSync0 != null)
				sync0ShiftTime = opMode.ShiftTimeSync0.Value + ((opMode.ShiftTimeSync0.InputSpecified && opMode.ShiftTimeSync0.Input) ? shiftTime : 0);
			if (!m_sync1Enable)
				return;
			sync1CycleTime = Utils.us2ns(m_sync1CycleTime);
			sync1ShiftTime = Utils.us2ns(m_sync1ShiftTime);
			if (sync1CycleTime == 0 && opMode != null && opMode.CycleTimeSync1 != null)
				sync1CycleTime = opMode.CycleTimeSync1.FactorSpecified ? sync0CycleTime * opMode.CycleTimeSync1.Factor : opMode.CycleTimeSync1.Value;
			if (sync1ShiftTime == 0 && opMode != null && opMode.ShiftTimeSync1 != null)
				sync1ShiftTime = opMode.ShiftTimeSync1.Value;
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

		/// <summary>
		/// The PDOs in the order of their data: by sync manager, in list order within one.
		/// </summary>
		internal List<ECATPDO> GetSortedPDOList()
		{
			return m_PDOs.OrderBy(item => (item.Sm != null) ? item.Sm.Index : Int32.MaxValue).ToList();
		}

		/// <summary>
		/// Adds a section for each process data FMMU with data, in the task and sync unit its
		/// sync unit is assigned to (unassigned: lowestTask and the default sync unit), read by
		/// LRW or, when the device asks for it, LRD/LWR; and the mailbox state FMMUs to
		/// allocFmmus. Allocations of an earlier generation are cleared.
		/// </summary>
		internal void GetAllocationUnits(ECATTask lowestTask, List<ENIFrameAllocItem> cyclicCmds, List<ECATFmmu> allocFmmus)
		{
			ESIFile.DeviceTypeType type = m_template.ESIDevice.Type;
			foreach (ECATFmmu fmmu in m_fmmus)
			{
				fmmu.SetStartAddress(0, 0);
				if (fmmu.Type == ECATFmmuType.MBoxState)
				{
					if (fmmu.Sm != null)
						allocFmmus.Add(fmmu);
					continue;
				}
				if (fmmu.BitLength == 0)
					continue;
				ECATSyncUnitAssign assign = GetSyncUnitAssign(fmmu.Su);
				ENIFrameAllocItem item = new ENIFrameAllocItem();
				item.task = assign.Task ?? lowestTask;
				item.syncUnit = assign.SyncUnit ?? ECATSyncUnit.s_defaultSyncUnit;
				item.isRead = (fmmu.Type == ECATFmmuType.Inputs);
				item.cmd = (type.UseLrdLwrSpecified && type.UseLrdLwr) ? (item.isRead ? ECATCmd.LRD : ECATCmd.LWR) : ECATCmd.LRW;
				item.slave = this;
				item.fmmu = fmmu;
				item.order = cyclicCmds.Count;
				cyclicCmds.Add(item);
			}
		}

		static ENIFile.ECatCmdType ENIInitCmd(ENIFile.TransitionType transition, string comment, ECATCmd cmd, UInt16 adp, ESCReg ado, object dataOrLength)
		{
			return new ENIFile.ECatCmdType(new ENIFile.TransitionType[] { transition }, comment, (int)cmd, adp, (int)ado, 1, 3, dataOrLength);
		}

		/// <summary>
		/// Reads an EEPROM word (len bytes from the EEPROM data register) and, for a check,
		/// validates it against value (equal, or equal or greater).
		/// </summary>
		void AddEEPROMReadCmds(List<ENIFile.ECatCmdType> cmds, string name, EEPROMRegs word, int len, UInt32 value, bool check, bool orGreater, bool always)
		{
			if (!check && !always)
				return;
			cmds.Add(ENIInitCmd(ENIFile.TransitionType.IP, "read " + name, ECATCmd.FPWR, m_physAddr, ESCReg.EEPROMCtrlStat, new byte[] { 0, 1, (byte)word, 0, 0, 0 }));
			cmds.Add(new ENIFile.ECatCmdType(new ENIFile.TransitionType[] { ENIFile.TransitionType.IP }, (check ? "check " : "read ") + name, (int)ECATCmd.FPRD, m_physAddr, (int)ESCReg.EEPROMData, 1, 3, len,
				check ? BitConverter.GetBytes(value).Take(len).ToArray() : null, null, check ? 100 : 0, ENIFile.ECatCmdTypeRequires.cycle, orGreater ? ENIFile.ECatCmdTypeValidateType.GE : ENIFile.ECatCmdTypeValidateType.EQ));
		}

		/// <summary>
		/// The slave's entry of the ENI: Info, ProcessData (sync managers, PDOs, the process image
		/// bits of its FMMUs), Mailbox (with the CoE init commands), the init commands of the
		/// state machine (address, identity checks from the description's Check attributes or,
		/// with alwaysReadIdentInfo, reads, sync managers, FMMUs, DC), DC, PreviousPort and, for
		/// the first slave of a hot-connect group, HotConnect. cycleTime is the one of the task
		/// of unassigned sync units (microseconds), inputShiftTime in ns. Must follow the
		/// allocation of the FMMUs (GetAllocationUnits and ENIFrameAllocator).
		/// </summary>
		internal ENIFile.EtherCATConfigConfigSlave GenerateENISlaveCfg(bool isRefClock, int cycleTime, int inputShiftTime, bool alwaysReadIdentInfo)
		{
			ESIFile.EtherCATInfoDescriptionsDevice dev = m_template.ESIDevice;
			ENIFile.EtherCATConfigConfigSlave cfg = new ENIFile.EtherCATConfigConfigSlave();
			ENIFile.EtherCATConfigConfigSlaveInfo info = new ENIFile.EtherCATConfigConfigSlaveInfo();
			cfg.Info = info;
			info.Name = m_name;
			info.PhysAddr = m_physAddr;
			info.AutoIncAddr = m_autoIncrAddr;
			info.Physics = dev.Physics;
			info.VendorId = (int)m_template.VendorID;
			info.ProductCode = (int)m_template.ProductCode;
			info.RevisionNo = (int)m_template.RevisionNo;
			info.SerialNo = Utils.FromHexDec(dev.Type.SerialNo);
			info.ProductRevision = m_template.Caption;
			if (m_checkIdentification)
			{
				info.Identification = new ENIFile.EtherCATConfigConfigSlaveInfoIdentification();
				info.Identification.Ado = m_identificationAdo.ToString();
			}

			ECATHotConnectGroup grp = GetParentHotConnectGroup();
			if (grp != null && grp.GetFirstEnabledSlave() == this)
			{
				List<ECATSlave> members = new List<ECATSlave>();
				grp.GetAllEnabledSlaves(members);
				cfg.HotConnect = new ENIFile.EtherCATConfigConfigSlaveHotConnect();
				cfg.HotConnect.GroupName = grp.Name;
				cfg.HotConnect.GroupMemberCnt = members.Count(item => !item.Invisible);
				if (m_checkIdentification)
					cfg.HotConnect.IdentifyCmd = new ENIFile.ECatCmdType[] { ENIInitCmd(ENIFile.TransitionType.IP, "read identification", ECATCmd.APRD, m_autoIncrAddr, (ESCReg)m_identificationAdo, 2) };
			}
			if (Invisible)
				return cfg; // hot-connect box: no device

			ECATPortNum prevPortNum;
			int prevPhysAddr;
			GetPreviousPort(out prevPortNum, out prevPhysAddr);
			if (prevPortNum != ECATPortNum.Invalid)
			{
				ENIFile.EtherCATConfigConfigSlavePreviousPort prev = new ENIFile.EtherCATConfigConfigSlavePreviousPort();
				prev.Port = prevPortNum.ToString();
				prev.PhysAddr = prevPhysAddr;
				cfg.PreviousPort = new ENIFile.EtherCATConfigConfigSlavePreviousPort[] { prev };
			}

			// process data: the bits of each allocated FMMU start at the process image offset of
			// its first entry
			List<ECATPDO> sortedPDOs = GetSortedPDOList();
			List<ENIFile.EtherCATConfigConfigSlaveProcessDataSend> send = new List<ENIFile.EtherCATConfigConfigSlaveProcessDataSend>();
			List<ENIFile.EtherCATConfigConfigSlaveProcessDataRecv> recv = new List<ENIFile.EtherCATConfigConfigSlaveProcessDataRecv>();
			foreach (ECATFmmu fmmu in m_fmmus)
			{
				if (fmmu.Type == ECATFmmuType.MBoxState || !fmmu.IsAllocated)
					continue;
				List<ECATSyncManager> smList = fmmu.GetEffectiveSmList();
				int bitStart = (int)sortedPDOs.Where(item => smList.Contains(item.Sm)).SelectMany(item => item.PDOEntriesList).First().ProcBitOffs;
				if (fmmu.Type == ECATFmmuType.Outputs)
				{
					ENIFile.EtherCATConfigConfigSlaveProcessDataSend item = new ENIFile.EtherCATConfigConfigSlaveProcessDataSend();
					item.BitStart = bitStart;
					item.BitLength = (int)fmmu.BitLength;
					send.Add(item);
				}
				else
				{
					ENIFile.EtherCATConfigConfigSlaveProcessDataRecv item = new ENIFile.EtherCATConfigConfigSlaveProcessDataRecv();
					item.BitStart = bitStart;
					item.BitLength = (int)fmmu.BitLength;
					recv.Add(item);
				}
			}
			if (m_syncManagers.Count != 0 || m_PDOs.Count != 0)
			{
				ENIFile.EtherCATConfigConfigSlaveProcessData pd = new ENIFile.EtherCATConfigConfigSlaveProcessData();
				cfg.ProcessData = pd;
				pd.Send = (send.Count != 0) ? send.ToArray() : null;
				pd.Recv = (recv.Count != 0) ? recv.ToArray() : null;
				foreach (ECATSyncManager sm in m_syncManagers)
				{
					if (sm.Index > 15)
						break;
					ENIFile.SyncManagerSettings settings = new ENIFile.SyncManagerSettings();
					settings.Type = (ENIFile.SyncManagerSettingsType)Enum.Parse(typeof(ENIFile.SyncManagerSettingsType), sm.Type.ToString());
					settings.DefaultSize = sm.Length;
					settings.DefaultSizeSpecified = true;
					settings.StartAddress = sm.StartAddress;
					settings.ControlByte = sm.ControlByte;
					settings.Enable = sm.Enable;
					settings.Pdo = m_PDOs.Where(item => item.Sm == sm).Select(item => item.Index).ToArray();
					typeof(ENIFile.EtherCATConfigConfigSlaveProcessData).GetProperty("Sm" + sm.Index).SetValue(pd, settings);
				}
				pd.Items = m_PDOs.Select(item => item.GetENIPdo()).ToArray();
				pd.ItemsElementName = m_PDOs.Select(item => (item.Direction == ECATPDODirection.Rx) ? ENIFile.ItemsChoiceType1.RxPdo : ENIFile.ItemsChoiceType1.TxPdo).ToArray();
			}

			ECATSyncManager mbxOut = m_syncManagers.Find(item => item.Type == ECATSyncManType.MBoxOut);
			ECATSyncManager mbxIn = m_syncManagers.Find(item => item.Type == ECATSyncManType.MBoxIn);
			ECATFmmu mbxState = m_fmmus.Find(item => item.Type == ECATFmmuType.MBoxState && item.IsAllocated);
			if (dev.Mailbox != null && mbxOut != null && mbxIn != null)
			{
				ENIFile.EtherCATConfigConfigSlaveMailbox mbx = new ENIFile.EtherCATConfigConfigSlaveMailbox();
				cfg.Mailbox = mbx;
				mbx.DataLinkLayer = dev.Mailbox.DataLinkLayer;
				mbx.Send = new ENIFile.EtherCATConfigConfigSlaveMailboxSend();
				mbx.Send.Start = mbxOut.StartAddress;
				mbx.Send.Length = mbxOut.Length;
				mbx.Recv = new ENIFile.EtherCATConfigConfigSlaveMailboxRecv();
				mbx.Recv.Start = mbxIn.StartAddress;
				mbx.Recv.Length = mbxIn.Length;
				if (mbxState != null)
				{
					mbx.Recv.StatusBitAddr = (int)mbxState.StartBitAddress;
					mbx.Recv.StatusBitAddrSpecified = true;
				}
				string[] protocols = { "AoE", "EoE", "CoE", "FoE", "SoE", "VoE" };
				object[] protocolElems = { dev.Mailbox.AoE, dev.Mailbox.EoE, dev.Mailbox.CoE, dev.Mailbox.FoE, dev.Mailbox.SoE, dev.Mailbox.VoE };
				mbx.Protocol = protocols.Where((item, i) => protocolElems[i] != null).ToArray();
				if (IsCoESupported)
				{
					mbx.CoE = new ENIFile.EtherCATConfigConfigSlaveMailboxCoE();
					if (m_coeInitCmds.Count != 0)
						mbx.CoE.InitCmds = m_coeInitCmds.Select(item => item.GetENICoeInitCmd()).ToArray();
				}
			}

			// init commands: address, identity, mailbox sync managers and state FMMU (IP), then
			// the process data sync managers and FMMUs and DC (PS)
			List<ENIFile.ECatCmdType> cmds = new List<ENIFile.ECatCmdType>();
			cmds.Add(ENIInitCmd(ENIFile.TransitionType.IP, "set slave address", ECATCmd.APWR, m_autoIncrAddr, ESCReg.PhysAddr, BitConverter.GetBytes(m_physAddr)));
			ESIFile.DeviceTypeType type = dev.Type;
			bool checkProduct = !type.CheckProductCodeSpecified || type.CheckProductCode != ESIFile.DeviceTypeTypeCheckProductCode.NONE;
			string checkRev = type.CheckRevisionNoSpecified ? type.CheckRevisionNo.ToString() : "NONE";
			AddEEPROMReadCmds(cmds, "vendor id", EEPROMRegs.VendorId, 4, m_template.VendorID, checkProduct, false, alwaysReadIdentInfo);
			AddEEPROMReadCmds(cmds, "product code", EEPROMRegs.ProductCode, 4, m_template.ProductCode, checkProduct, false, alwaysReadIdentInfo);
			if (checkRev.StartsWith("LW"))
				AddEEPROMReadCmds(cmds, "revision number", EEPROMRegs.RevisionNo_LW, 2, m_template.RevisionNo, true, checkRev.EndsWith("_OR_G"), true);
			else if (checkRev.StartsWith("HW"))
				AddEEPROMReadCmds(cmds, "revision number", EEPROMRegs.RevisionNo_HW, 2, m_template.RevisionNo >> 16, true, checkRev.EndsWith("_OR_G"), true);
			else
				AddEEPROMReadCmds(cmds, "revision number", EEPROMRegs.RevisionNo, 4, m_template.RevisionNo, checkRev != "NONE", checkRev.EndsWith("_OR_G"), alwaysReadIdentInfo);
			AddEEPROMReadCmds(cmds, "serial number", EEPROMRegs.SerialNo, 4, (UInt32)info.SerialNo, type.CheckSerialNoSpecified && type.CheckSerialNo == ESIFile.DeviceTypeTypeCheckSerialNo.EQ, false, alwaysReadIdentInfo);
			foreach (bool mailbox in new bool[] { true, false })
			{
				ENIFile.TransitionType transition = mailbox ? ENIFile.TransitionType.IP : ENIFile.TransitionType.PS;
				foreach (ECATSyncManager sm in m_syncManagers)
					if (sm.IsMailbox == mailbox && sm.Length != 0)
						cmds.Add(ENIInitCmd(transition, "set sm " + sm.Index, ECATCmd.FPWR, m_physAddr, ESCReg.SM0 + sm.Index * 8, sm.GetRegisters()));
				foreach (ECATFmmu fmmu in m_fmmus)
					if ((fmmu.Type == ECATFmmuType.MBoxState) == mailbox && fmmu.IsAllocated)
						cmds.Add(ENIInitCmd(transition, "set fmmu " + fmmu.Index, ECATCmd.FPWR, m_physAddr, ESCReg.FMMU0 + fmmu.Index * 16, fmmu.GetRegisters()));
			}

			ESIFile.DeviceTypeDCOpMode opMode = GetDCOpMode();
			if (dev.Dc != null || isRefClock)
			{
				cfg.DC = new ENIFile.EtherCATConfigConfigSlaveDC();
				cfg.DC.PotentialReferenceClock = (dev.Dc != null);
				cfg.DC.ReferenceClock = isRefClock;
				cfg.DC.ReferenceClockSpecified = true;
			}
			if (m_DCEnabled && Master.DCSupported && opMode != null)
			{
				int sync0CycleTime, sync0ShiftTime, sync1CycleTime, sync1ShiftTime;
				CalcDCTimings(Utils.us2ns(GetSUCycleTimeForDC(cycleTime)), inputShiftTime, out sync0CycleTime, out sync0ShiftTime, out sync1CycleTime, out sync1ShiftTime);
				// the SYNC1 register holds the time from a SYNC0 pulse to the SYNC1 pulse
				int sync1Reg = m_sync1Enable ? Math.Max(sync1CycleTime - sync0CycleTime, 0) + sync1ShiftTime : 0;
				cfg.DC.CycleTime0 = sync0CycleTime;
				cfg.DC.CycleTime0Specified = true;
				cfg.DC.CycleTime1 = sync1Reg;
				cfg.DC.CycleTime1Specified = m_sync1Enable;
				cfg.DC.ShiftTime = sync0ShiftTime;
				cfg.DC.ShiftTimeSpecified = true;
				cmds.Add(ENIInitCmd(ENIFile.TransitionType.PS, "set sync0 cycle time", ECATCmd.FPWR, m_physAddr, ESCReg.Sync0CycleTime, BitConverter.GetBytes(sync0CycleTime)));
				if (m_sync1Enable)
					cmds.Add(ENIInitCmd(ENIFile.TransitionType.PS, "set sync1 cycle time", ECATCmd.FPWR, m_physAddr, ESCReg.Sync1CycleTime, BitConverter.GetBytes(sync1Reg)));
				int activate = Utils.FromHexDec(opMode.AssignActivate) | (m_sync1Enable ? 0x400 : 0);
				cmds.Add(ENIInitCmd(ENIFile.TransitionType.PS, "activate dc sync", ECATCmd.FPWR, m_physAddr, ESCReg.CyclicUnitCtrl, new byte[] { (byte)activate, (byte)(activate >> 8) }));
			}
			cfg.InitCmds = cmds.ToArray();
			return cfg;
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

		/// <summary>
		/// Adds a CoE init command (e.g. made from a dictionary object); false when the slave
		/// already has one for the same index and subindex.
		/// </summary>
		public bool AddCoeInitCmd(ECATCoeInitCmd initCmd)
		{
			if (m_coeInitCmds.Exists(item => item.Index == initCmd.Index && item.SubIndex == initCmd.SubIndex))
				return false;
			InsertCoeInitCmd(initCmd);
			return true;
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
			foreach (ECATSlot slot in m_slots)
				slot.AssignedModuleIdent = 0;
			RemovePDOs(item => true);
		}

		/// <summary>
		/// Brings the module's PDOs and CoE init commands, with the slot's increments, into the
		/// slave.
		/// </summary>
		internal void AddModule(ESIFile.ModuleType esiModule, ECATSlot slot)
		{
			if (esiModule.RxPdo != null)
				foreach (ESIFile.PdoType esiPdo in esiModule.RxPdo)
					AddPDO(new ECATPDO(this, esiPdo, ECATPDODirection.Rx, slot));
			if (esiModule.TxPdo != null)
				foreach (ESIFile.PdoType esiPdo in esiModule.TxPdo)
					AddPDO(new ECATPDO(this, esiPdo, ECATPDODirection.Tx, slot));
			if (esiModule.Mailbox != null && esiModule.Mailbox.CoE != null && esiModule.Mailbox.CoE.InitCmd != null)
				foreach (ESIFile.ModuleTypeMailboxCoEInitCmd esiCmd in esiModule.Mailbox.CoE.InitCmd)
					InsertCoeInitCmd(new ECATCoeInitCmd(this, esiCmd, slot));
		}

		/// <summary>
		/// Takes out the PDOs of the slot and the CoE init commands on the objects the module's
		/// commands write in that slot.
		/// </summary>
		internal void RemoveModule(ESIFile.ModuleType esiModule, ECATSlot slot)
		{
			RemovePDOs(item => item.SlotIdx == slot.SlaveSlotIdx);
			if (esiModule.Mailbox != null && esiModule.Mailbox.CoE != null && esiModule.Mailbox.CoE.InitCmd != null)
				foreach (ESIFile.ModuleTypeMailboxCoEInitCmd esiCmd in esiModule.Mailbox.CoE.InitCmd)
				{
					int index = ECATCoeInitCmd.CalcCmdIndex(esiCmd, slot);
					int subIndex = Utils.FromHexDec(esiCmd.SubIndex);
					RemoveCoeInitCmds(item => item.Index == index && item.SubIndex == subIndex);
				}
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

		/// <summary>
		/// Start address and length of the slave's configured sync manager of the given type; 0 and 0
		/// for a slave without one, which the runtime answers with an error.
		/// </summary>
		void GetMailboxSyncManager(ECATSyncManType type, out UInt16 register, out UInt16 size)
		{
			ECATSyncManager sm = m_syncManagers.Find(item => item.Type == type);
			register = (sm != null) ? sm.StartAddress : (UInt16)0;
			size = (sm != null) ? sm.Length : (UInt16)0;
		}

		public byte[] ReadSDO_Array(ECATDictObject dictObj)
		{
			UInt16 sendReg, sendSize, recvReg, recvSize;
			GetMailboxSyncManager(ECATSyncManType.MBoxOut, out sendReg, out sendSize);
			GetMailboxSyncManager(ECATSyncManType.MBoxIn, out recvReg, out recvSize);
			return Master.ReadSDO_Array(m_autoIncrAddr, sendReg, sendSize, recvReg, recvSize,
				(UInt16)dictObj.Index, (byte)dictObj.SubIndexAsInt, (UInt16)Utils.BitToByte(dictObj.BitLen));
		}

		public void WriteSDO_Array(ECATDictObject dictObj, byte[] value)
		{
			UInt16 sendReg, sendSize, recvReg, recvSize;
			GetMailboxSyncManager(ECATSyncManType.MBoxOut, out sendReg, out sendSize);
			GetMailboxSyncManager(ECATSyncManType.MBoxIn, out recvReg, out recvSize);
			Master.WriteSDO_Array(m_autoIncrAddr, sendReg, sendSize, recvReg, recvSize,
				(UInt16)dictObj.Index, (byte)dictObj.SubIndexAsInt, (UInt16)value.Length, value);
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
