using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A configuration project: the masters the host created through it. Any change to the
	/// project or to one of its masters sets ModifiedFlag; the host clears it after saving.
	/// </summary>
	[ProgId("ECATCfg.ECATPrj")]
	[Guid("5B4FE8A4-DD89-4027-9E29-943E57D2605E")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATPrj : INotifyPropertyChanged
	{
		[DataMember(Name = "Masters")]
		List<ECATMaster> m_masters;

		/// <summary>
		/// Not stored: a project read back belongs to no factory until the host sets its own
		/// through Factory, which the online calls and dialogs need (they take its Logger).
		/// </summary>
		ECATFactory m_factory;

		bool m_modifiedFlag;

		internal ECATPrj(ECATFactory factory)
		{
			m_factory = factory;
			m_masters = new List<ECATMaster>();
		}

		public ECATFactory Factory
		{
			get { return m_factory; }
			set { m_factory = value; }
		}

		/// <summary>
		/// Creates a master with the given name, which must be valid and unique in the project.
		/// </summary>
		public ECATMaster CreateMaster(string name)
		{
			if (!IsValidMasterName(name, GetExistingMasterNames()))
				throw new ArgumentException("Invalid master name", "name");

			ECATMaster master = new ECATMaster();
			master.Name = name;
			master.Project = this;
			m_masters.Add(master);
			ModifiedFlag = true;
			return master;
		}

		public bool IsValidMasterName(string name, HashSet<string> existingNames)
		{
			return !String.IsNullOrEmpty(name) && !existingNames.Contains(name);
		}

		public HashSet<string> GetExistingMasterNames()
		{
			HashSet<string> ret = new HashSet<string>();
			foreach (ECATMaster master in m_masters)
				ret.Add(master.Name);
			return ret;
		}

		public bool ModifiedFlag
		{
			get { return m_modifiedFlag; }
			set
			{
				if (m_modifiedFlag == value)
					return;
				m_modifiedFlag = value;
				NotifyPropertyChanged();
			}
		}

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion // INotifyPropertyChanged
	}
}
