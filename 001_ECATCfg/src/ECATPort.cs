using System.Runtime.InteropServices;

namespace ECATCfg
{
	/// <summary>
	/// One port of a device: its number (A..D), its physical type and a label to show.
	/// </summary>
	[ProgId("ECATCfg.ECATPort")]
	[Guid("890CAE93-D059-4AD4-BEA9-64D682502140")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ECATPort
	{
		readonly ECATPortNum m_portNum;
		readonly ECATPortType m_portType;
		readonly string m_portLabel;

		internal ECATPort(ECATPortNum portNum, ECATPortType portType, string portLabel)
		{
			m_portNum = portNum;
			m_portType = portType;
			m_portLabel = portLabel;
		}

		public ECATPortNum PortNum
		{
			get { return m_portNum; }
		}

		public ECATPortType PortType
		{
			get { return m_portType; }
		}

		public string PortLabel
		{
			get { return m_portLabel; }
		}
	}
}
