using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A sync unit of the master: the process data of the slave sync units assigned to it is
	/// exchanged together. A hot-connect group has the sync unit of the same name.
	/// </summary>
	[ProgId("ECATCfg.ECATSyncUnit")]
	[Guid("2CA69CA4-D2BF-466E-94A0-4E963AE63336")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATSyncUnit : INotifyPropertyChanged
	{
		/// <summary>
		/// The unit for slave sync units assigned to none of the master's units.
		/// </summary>
		internal static readonly ECATSyncUnit s_defaultSyncUnit = new ECATSyncUnit("default");

		[DataMember(Name = "Name")]
		string m_name;

		[DataMember(Name = "Parent")]
		ECATMaster m_parent;

		/// <summary>
		/// Set while the ENI is generated; not stored.
		/// </summary>
		int m_processingOrder;

		public ECATSyncUnit(string name)
		{
			m_name = name;
		}

		internal ECATSyncUnit Clone(ECATMaster newParent)
		{
			ECATSyncUnit ret = new ECATSyncUnit(m_name);
			ret.m_parent = newParent;
			return ret;
		}

		public string Name
		{
			get { return m_name; }
			set { SetProperty(ref m_name, value); }
		}

		public ECATMaster Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		internal int ProcessingOrder
		{
			get { return m_processingOrder; }
			set { m_processingOrder = value; }
		}

		internal void SetModifiedFlag()
		{
			if (m_parent != null)
				m_parent.SetModifiedFlag();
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
