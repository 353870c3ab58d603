/*
 * Holds one task's identifier, cycle time and priority, owned by a master through Parent. Every
 * public setter goes through SetProperty, which ignores an unchanged value and otherwise raises
 * PropertyChanged, then marks the owning master modified.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
	/// <summary>
	/// A cyclic task of the master: slaves' sync units are assigned to tasks, and each task used
	/// gets its own cyclic frames in the ENI. A larger Priority number means a lower priority.
	/// </summary>
	[ProgId("ECATCfg.ECATTask")]
	[Guid("C16C7074-ECF7-44B5-923A-601238135CE9")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATTask : INotifyPropertyChanged
	{
		[DataMember(Name = "TaskId")]
		string m_taskId;

		[DataMember(Name = "CycleTime")]
		int m_cycleTime;

		[DataMember(Name = "Priority")]
		int m_priority;

		[DataMember(Name = "Parent")]
		ECATMaster m_parent;

		/// <summary>
		/// cycleTime is in microseconds.
		/// </summary>
		public ECATTask(string taskId, int cycleTime, int priority)
		{
			m_taskId = taskId;
			m_cycleTime = cycleTime;
			m_priority = priority;
		}

		internal ECATTask Clone(ECATMaster newParent)
		{
			ECATTask ret = new ECATTask(m_taskId, m_cycleTime, m_priority);
			// The field is set directly, not through SetProperty, so cloning raises no change
			// event and marks neither master modified; the copy starts with no PropertyChanged
			// subscribers.
			ret.m_parent = newParent;
			return ret;
		}

		public string TaskId
		{
			get { return m_taskId; }
			set { SetProperty(ref m_taskId, value); }
		}

		public int CycleTime
		{
			get { return m_cycleTime; }
			set { SetProperty(ref m_cycleTime, value); }
		}

		public int Priority
		{
			get { return m_priority; }
			set { SetProperty(ref m_priority, value); }
		}

		public ECATMaster Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		internal void SetModifiedFlag()
		{
			// A task not yet attached to a master only notifies and has nothing to mark.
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
			// A repeat of the current value is a no-op: setting CycleTime to 1000 when it is
			// already 1000 neither notifies nor dirties the configuration.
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
