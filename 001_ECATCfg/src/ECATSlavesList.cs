using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A chain of slaves: the master's network, a hot-connect group or the sub-network on one
	/// port of a slave. Each slave hangs from the output port of the slave before it; the first
	/// one from the list's own port (the master's port or the parent slave's port). Operations
	/// that refuse a slave leave the reason in LastResult.
	/// </summary>
	[ProgId("ECATCfg.ECATSlavesList")]
	[Guid("10AE3A0E-87D9-49FA-9347-022F908783CF")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	[KnownType(typeof(ECATMaster))]
	[KnownType(typeof(ECATSlave))]
	[KnownType(typeof(ECATHotConnectGroup))]
	public class ECATSlavesList : IParentHierarchy, IEnumerable<ECATSlave>
	{
		[DataMember(Name = "PortNum")]
		ECATPortNum m_portNum;

		[DataMember(Name = "Parent")]
		IParentHierarchy m_parent;

		[DataMember(Name = "Slaves")]
		ObservableCollection<ECATSlave> m_slaves;

		ReadOnlyObservableCollection<ECATSlave> m_ROslaves;
		ECATSlavesListResult m_lastResult;

		internal ECATSlavesList()
			: this(ECATPortNum.Invalid, null)
		{
		}

		internal ECATSlavesList(ECATPortNum portNum, IParentHierarchy parent)
		{
			m_portNum = portNum;
			m_parent = parent;
			m_slaves = new ObservableCollection<ECATSlave>();
		}

		/// <summary>
		/// Copy of other's slaves (each cloned with cloneType) under newParent.
		/// </summary>
		protected ECATSlavesList(ECATSlavesList other, IParentHierarchy newParent, SlaveCloneType cloneType)
			: this(other.m_portNum, newParent)
		{
			foreach (ECATSlave slave in other.m_slaves)
				m_slaves.Add(slave.Clone2(this, cloneType));
		}

		internal ECATSlavesList Clone2(IParentHierarchy newParent, SlaveCloneType cloneType)
		{
			return new ECATSlavesList(this, newParent, cloneType);
		}

		/// <summary>
		/// The port this list hangs from: A for the master's network, the parent slave's port for a
		/// sub-network, Invalid for a hot-connect group.
		/// </summary>
		public ECATPortNum PortNum
		{
			get { return m_portNum; }
		}

		/// <summary>
		/// "Port B" for a sub-network on port B (the text of a list node in a tree).
		/// </summary>
		public override string ToString()
		{
			return "Port " + m_portNum;
		}

		public IParentHierarchy Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		public ECATMaster Master
		{
			get
			{
				IParentHierarchy p = m_parent;
				while (p != null && !(p is ECATMaster))
					p = p.Parent;
				return (ECATMaster)p;
			}
		}

		public int Count
		{
			get { return m_slaves.Count; }
		}

		public ECATSlave this[int idx]
		{
			get { return m_slaves[idx]; }
		}

		[ComVisible(false)]
		public ReadOnlyObservableCollection<ECATSlave> Items
		{
			get
			{
				if (m_ROslaves == null)
					m_ROslaves = new ReadOnlyObservableCollection<ECATSlave>(m_slaves);
				return m_ROslaves;
			}
		}

		public ECATSlavesListResult LastResult
		{
			get { return m_lastResult; }
		}

		public int GetSlaveIdx(ECATSlave slave)
		{
			return m_slaves.IndexOf(slave);
		}

		[ComVisible(false)]
		public IEnumerator<ECATSlave> GetEnumerator()
		{
			return m_slaves.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_slaves.GetEnumerator();
		}

		/// <summary>
		/// The first enabled slave at startIdx or later; nextIdx is the index after it (Count
		/// when there is none).
		/// </summary>
		public ECATSlave FindNextEnabledSlave(int startIdx, out int nextIdx)
		{
			for (int i = startIdx; i < m_slaves.Count; i++)
			{
				if (m_slaves[i].Enabled)
				{
					nextIdx = i + 1;
					return m_slaves[i];
				}
			}
			nextIdx = m_slaves.Count;
			return null;
		}

		public ECATSlave GetFirstEnabledSlave()
		{
			int nextIdx;
			return FindNextEnabledSlave(0, out nextIdx);
		}

		public bool AddSlave(ECATSlave slave)
		{
			return InsertSlaveBeforeIdx(slave, m_slaves.Count);
		}

		/// <summary>
		/// Inserts the slave at idx. Refused when it is already in the list, when a slave before or
		/// after it has no output port to connect to, or when the connected ports are of
		/// incompatible types. A slave without a name gets a new one from its template once the
		/// list belongs to a master.
		/// </summary>
		public virtual bool InsertSlaveBeforeIdx(ECATSlave slave, int idx)
		{
			m_lastResult = CheckInsert(slave, idx);
			if (m_lastResult != ECATSlavesListResult.OK)
				return false;

			m_slaves.Insert(idx, slave);
			slave.Parent = this;

			ECATMaster master = Master;
			if (slave.Name == null && master != null)
				slave.SetGeneratedName(master.GenerateNewSlaveName(slave.Template.Caption, master.GetExistingSlaveNames()));

			SetModifiedFlag();
			return true;
		}

		ECATSlavesListResult CheckInsert(ECATSlave slave, int idx)
		{
			if (m_slaves.Contains(slave))
				return ECATSlavesListResult.AlreadyPresent;

			ECATPortType prevType;
			if (idx > 0)
			{
				ECATSlave prev = m_slaves[idx - 1];
				if (prev.Template.OutPortNum == ECATPortNum.Invalid)
					return ECATSlavesListResult.CanNotAppend;
				prevType = prev.GetPortType(prev.Template.OutPortNum);
			}
			else
				prevType = GetListPortType();

			if (!ArePortTypesCompatible(prevType, slave.GetPortType(ECATPortNum.A)))
				return ECATSlavesListResult.IncompatiblePortType;

			// The slave that was at idx now hangs from the new slave's output port.
			if (idx < m_slaves.Count)
			{
				if (slave.Template.OutPortNum == ECATPortNum.Invalid)
					return ECATSlavesListResult.CanNotAppend;
				if (!ArePortTypesCompatible(slave.GetPortType(slave.Template.OutPortNum), m_slaves[idx].GetPortType(ECATPortNum.A)))
					return ECATSlavesListResult.IncompatiblePortType;
			}
			return ECATSlavesListResult.OK;
		}

		/// <summary>
		/// Unused stands for "not known" (a hot-connect group's port, a device without ports).
		/// </summary>
		ECATPortType GetListPortType()
		{
			if (m_portNum == ECATPortNum.Invalid)
				return ECATPortType.Unused;
			if (m_parent is ECATMaster)
				return ((ECATMaster)m_parent).OutputPort.PortType;
			if (m_parent is ECATSlave)
				return ((ECATSlave)m_parent).GetPortType(m_portNum);
			return ECATPortType.Unused;
		}

		/// <summary>
		/// E-Bus connects only to E-Bus; Ethernet ports, hot-connect ones included, connect to
		/// each other.
		/// </summary>
		static bool ArePortTypesCompatible(ECATPortType a, ECATPortType b)
		{
			if (a == ECATPortType.Unused || b == ECATPortType.Unused || a == b)
				return true;
			return a != ECATPortType.K_EBus && b != ECATPortType.K_EBus;
		}

		public bool RemoveSlave(ECATSlave slave)
		{
			if (!m_slaves.Remove(slave))
			{
				m_lastResult = ECATSlavesListResult.NotPresent;
				return false;
			}
			slave.Parent = null;
			m_lastResult = ECATSlavesListResult.OK;
			SetModifiedFlag();
			return true;
		}

		public void RemoveAllSlaves()
		{
			foreach (ECATSlave slave in m_slaves)
				slave.Parent = null;
			m_slaves.Clear();
			SetModifiedFlag();
		}

		internal void SetModifiedFlag()
		{
			ECATMaster master = Master;
			if (master != null)
				master.SetModifiedFlag();
		}
	}
}
