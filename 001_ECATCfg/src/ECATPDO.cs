using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A process data object of a slave (the ENI generation, issue [E], fills it in).
	/// </summary>
	[ProgId("ECATCfg.ECATPDO")]
	[Guid("F7BED9F5-A94F-41AD-9122-D1A4C94CBB47")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATPDO
	{
		[DataMember(Name = "Direction")]
		ECATPDODirection m_direction;

		[DataMember(Name = "Sm")]
		ECATSyncManager m_sm;

		[DataMember(Name = "PDOEntriesList")]
		List<ECATPDOEntry> m_PDOEntriesList = new List<ECATPDOEntry>();

		public ECATPDODirection Direction
		{
			get { return m_direction; }
		}

		public ECATSyncManager Sm
		{
			get { return m_sm; }
		}

		[ComVisible(false)]
		public IEnumerable<ECATPDOEntry> PDOEntriesList
		{
			get { return m_PDOEntriesList; }
		}
	}
}
