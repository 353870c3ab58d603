using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// Assigns one sync unit of a slave (by its index in the device description) to a sync unit
	/// and a task of the master. A null SyncUnit is the slave's local cyclic unit; a null Task
	/// means the master's default task.
	/// </summary>
	[ProgId("ECATCfg.ECATSyncUnitAssign")]
	[Guid("6C58791E-184B-40CC-84FF-6E1B7DDC3938")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATSyncUnitAssign : INotifyPropertyChanged
	{
		[DataMember(Name = "Index")]
		int m_index;

		[DataMember(Name = "Parent")]
		ECATSlave m_parent;

		[DataMember(Name = "SyncUnit")]
		ECATSyncUnit m_syncUnit;

		[DataMember(Name = "Task")]
		ECATTask m_task;

		internal ECATSyncUnitAssign(ECATSlave parent, int index)
		{
			m_parent = parent;
			m_index = index;
		}

		internal ECATSyncUnitAssign Clone(ECATSlave newParent)
		{
			ECATSyncUnitAssign ret = new ECATSyncUnitAssign(newParent, m_index);
			ret.m_syncUnit = m_syncUnit;
			ret.m_task = m_task;
			return ret;
		}

		public int Index
		{
			get { return m_index; }
		}

		public ECATSlave Parent
		{
			get { return m_parent; }
		}

		public ECATSyncUnit SyncUnit
		{
			get { return m_syncUnit; }
			set { SetProperty(ref m_syncUnit, value); }
		}

		public ECATTask Task
		{
			get { return m_task; }
			set { SetProperty(ref m_task, value); }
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
