using System;

namespace ECATCfg
{
	/// <summary>
	/// One FMMU section to place in the cyclic frames; the list of them is sorted before the
	/// allocation: by task (highest priority first), sync unit (by processing order, then
	/// name), command, the slave's processing order and last the order the items were made in
	/// (network order), so a slave's sections stay together.
	/// </summary>
	internal class ENIFrameAllocItem : IComparable<ENIFrameAllocItem>
	{
		public ECATTask task;
		public ECATSyncUnit syncUnit;
		public ECATCmd cmd;
		public bool isRead;
		public ECATSlave slave;
		public ECATFmmu fmmu;
		public int order;

		public int CompareTo(ENIFrameAllocItem other)
		{
			int ret = task.Priority.CompareTo(other.task.Priority);
			if (ret == 0)
				ret = String.CompareOrdinal(task.TaskId, other.task.TaskId);
			if (ret == 0)
				ret = syncUnit.ProcessingOrder.CompareTo(other.syncUnit.ProcessingOrder);
			if (ret == 0)
				ret = String.CompareOrdinal(syncUnit.Name, other.syncUnit.Name);
			if (ret == 0)
				ret = cmd.CompareTo(other.cmd);
			if (ret == 0)
				ret = slave.ProcessingOrder.CompareTo(other.slave.ProcessingOrder);
			if (ret == 0)
				ret = order.CompareTo(other.order);
			return ret;
		}
	}
}
