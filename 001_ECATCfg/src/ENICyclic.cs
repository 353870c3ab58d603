/*
 * Gathers the frames of one cyclic block and turns them into the ENI Cyclic element. The
 * constructor opens the first frame. Each AddFrame makes a new current frame and tells the shared
 * allocator to start a new process-image frame, so callers fill CurFrame and call AddFrame before
 * moving on.
 */
using System.Collections.Generic;

namespace ECATCfg
{
	internal class ENICyclic
	{
		readonly ENIFrameAllocator m_allocator;
		ENIFrame m_curFrame;
		ECATTask m_task;
		List<ENIFrame> m_frameList = new List<ENIFrame>();

		public ENICyclic(ECATTask task, ENIFrameAllocator allocator)
		{
			m_task = task;
			m_allocator = allocator;

			AddFrame();
		}

		public void AddFrame()
		{
			m_curFrame = new ENIFrame(m_allocator);
			m_frameList.Add(m_curFrame);

			m_allocator.StartNewProcImgFrame();
		}

		public ENIFrame CurFrame
		{
			get { return m_curFrame; }
		}

		public ENIFile.EtherCATConfigConfigCyclic GetENICyclic()
		{
			List<ENIFile.EtherCATConfigConfigCyclicFrame> frameList = new List<ENIFile.EtherCATConfigConfigCyclicFrame>();

			foreach (var item in m_frameList)
				frameList.Add(item.GetENIFrame());

			ENIFile.EtherCATConfigConfigCyclic ret = new ENIFile.EtherCATConfigConfigCyclic();
			ret.Frame = frameList.ToArray();

			// A non-default task writes its own id, cycle time and priority; a null or default
			// task writes only the default cycle time, with no TaskId or priority.
			if (m_task != null && m_task != m_allocator.DefaultTask)
			{
				ret.TaskId = m_task.TaskId;
				ret.CycleTimeSpecified = true;
				ret.CycleTime = m_task.CycleTime;
				ret.PrioritySpecified = true;
				ret.Priority = m_task.Priority;
			}
			else
			{
				ret.CycleTimeSpecified = true;
				ret.CycleTime = m_allocator.DefaultTask.CycleTime;
			}

			return ret;
		}

		public ECATTask Task
		{
			get { return m_task; }
		}

		public ENIFrame FirstFrame
		{
			get
			{
				if(m_frameList.Count > 0)
					return m_frameList[0];
				else
					return null;
			}
		}
		public ENIFrame LastFrame
		{
			get
			{
				if (m_frameList.Count > 0)
					return m_frameList[m_frameList.Count-1];
				else
					return null;
			}
		}

	}
}
