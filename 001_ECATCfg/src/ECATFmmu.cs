using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// An FMMU of a slave, mapping a sync manager's data into the logical address space (the ENI
	/// generation, issue [E], fills it in).
	/// </summary>
	[ProgId("ECATCfg.ECATFmmu")]
	[Guid("0894C427-3F4D-4CE0-80AB-A6D7CC68022F")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATFmmu
	{
		[DataMember(Name = "Parent")]
		ECATSlave m_parent;

		[DataMember(Name = "Sm")]
		ECATSyncManager m_sm;

		public ECATSlave Parent
		{
			get { return m_parent; }
		}

		public ECATSyncManager Sm
		{
			get { return m_sm; }
		}

		public uint BitLength
		{
			get { throw new NotImplementedException("[E] ECATFmmu.BitLength"); }
		}

		internal void SetStartAddress(uint bitAddress, uint bitLen)
		{
			throw new NotImplementedException("[E] ECATFmmu.SetStartAddress");
		}

		internal List<ECATSyncManager> GetEffectiveSmList()
		{
			throw new NotImplementedException("[E] ECATFmmu.GetEffectiveSmList");
		}
	}
}
