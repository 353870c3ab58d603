using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ECATCfg
{
	/// <summary>
	/// ILogger over a host's late-bound logger object: every message goes to the object's
	/// PrintMessage(msg, level) method, looked up by name.
	/// </summary>
	[ProgId("ECATCfg.DispatchLogger")]
	[Guid("E0171FE4-E6AD-476C-A95C-8D8DE0D94C23")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DispatchLogger : ILogger
	{
		readonly object m_logger;
		GCHandle m_handle;

		public DispatchLogger(object logger)
		{
			if (logger == null)
				throw new ArgumentNullException("logger");
			m_logger = logger;
		}

		~DispatchLogger()
		{
			if (m_handle.IsAllocated)
				m_handle.Free();
		}

		public void PrintMessage(string msg, enuLogLevels level)
		{
			m_logger.GetType().InvokeMember("PrintMessage", BindingFlags.InvokeMethod, null, m_logger, new object[] { msg, level });
		}

		/// <summary>
		/// The pointer handed to ECAT_SetAlFrameworkIntf: a handle to the wrapped logger object,
		/// allocated once and kept as long as this instance lives.
		/// </summary>
		internal UIntPtr GetAlInterface()
		{
			if (!m_handle.IsAllocated)
				m_handle = GCHandle.Alloc(m_logger);
			return (UIntPtr)(ulong)(long)GCHandle.ToIntPtr(m_handle);
		}
	}
}
