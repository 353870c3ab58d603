using System;

namespace ECATCfg
{
	/// <summary>
	/// One FMMU section to place in the cyclic frames; the list of them is sorted before the
	/// allocation (the ENI generation, issue [E], writes the order).
	/// </summary>
	internal class ENIFrameAllocItem : IComparable<ENIFrameAllocItem>
	{
		public ECATTask task;
		public ECATSyncUnit syncUnit;
		public ECATCmd cmd;
		public bool isRead;
		public ECATSlave slave;
		public ECATFmmu fmmu;

		public int CompareTo(ENIFrameAllocItem other)
		{
			throw new NotImplementedException("[E] ENIFrameAllocItem.CompareTo");
		}
	}
}
