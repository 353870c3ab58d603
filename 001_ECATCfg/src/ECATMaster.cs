/*
 * Models one EtherCAT master of a project and drives it both offline and online. Offline, it owns
 * the slave tree, the hot-connect groups, the tasks, the sync units and the raw commands.
 * UpdateSlaveAddresses keeps two address lookup maps in step with that tree, Validate checks the
 * whole setup, and GenerateENI turns it into an ENI configuration object that WriteENI serializes
 * to XML. Online, OnlineConnect stores a native handle from ECATMasterUtils, and the register,
 * EEPROM, SDO, PDO, state, log and file-transfer calls pass that handle on; most of them throw
 * ECATException on any non-Ok result. Local and gateway connections append the temporary ENI path
 * to the connection string, so that file should be written first.
 */
using ECATCfgXML;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Xml;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.IO;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Net.NetworkInformation;

namespace ECATCfg
{
	[ProgId("ECATCfg.ECATMaster")]
	[Guid("EAAE7A68-106B-4DB8-A516-E8513EB0F29B")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[DataContract(IsReference = true)]
	public class ECATMaster : INotifyPropertyChanged, IParentHierarchy
	{
		#region attributes
		/// <summary>
		/// Read by the parameterless OnlineConnect and by OnlineDisconnect, which uses it to decide
		/// whether to run the protocol re-enable script; the mode passed to OnlineConnect(mode,
		/// commConf) does not change it.
		/// </summary>
		[DataMember(Name = "OnlineMode")]
		ECATOnlineMode m_onlineMode;

		/// <summary>
		/// Connection string handed to the native connect; Reset gives it a default value, and when
		/// it is null or empty the parameterless OnlineConnect falls back to m_externalCommString.
		/// </summary>
		[DataMember(Name = "OnlineCommConf")]
		string m_onlineCommConf;

		/// <summary>
		/// Native connection handle; non-zero means connected (see IsOnlineConnected). It has no
		/// DataMember, so a deserialized master always starts disconnected.
		/// </summary>
		UIntPtr m_onlineHandle;
		/// <summary>
		/// Not serialized and set without change notification; used only when m_onlineCommConf is
		/// null or empty.
		/// </summary>
		string m_externalCommString;

		[DataMember(Name = "Name")]
		string m_name;

		/// <summary>
		/// The Order values put the top-level slave tree ahead of the hot-connect groups among the
		/// ordered data members.
		/// </summary>
		[DataMember(Name = "SlavesList", Order = 0)]
		internal ECATSlavesList m_slavesList;

		/// <summary>
		/// OnDeserialized replaces a null list with an empty one, so the rest of the class can
		/// enumerate it without checks.
		/// </summary>
		[DataMember(Name = "HotConnectGroupsList", Order = 1)]
		internal List<ECATHotConnectGroup> m_hotConnectGroupsList;


		/// <summary>
		/// Null for masters made by the internal or copy constructor; SetModifiedFlag and the Name
		/// check skip their project work while it is null, but the online and scan methods read the
		/// logger through it.
		/// </summary>
		[DataMember(Name = "Project")]
		ECATPrj m_project;

		/// <summary>
		/// Reset sets six 0xFF bytes; GenerateENI copies the array into the ENI master info as it
		/// is.
		/// </summary>
		[DataMember(Name = "DestinationMAC")]
		byte[] m_destinationMAC;

		[DataMember(Name = "SourceMAC")]
		byte[] m_sourceMAC;


		[DataMember(Name = "TasksList")]
		ObservableCollection<ECATTask> m_tasksList;

		[DataMember(Name = "SyncUnitsList")]
		ObservableCollection<ECATSyncUnit> m_syncUnitsList;

		/// <summary>
		/// Cycle time used when the master has no task at all (GetDefaultTaskCycleTime) and for the
		/// synthetic default task in GenerateENI; WriteENIForLocalMaster overrides it temporarily
		/// with 5000.
		/// </summary>
		[DataMember(Name = "DefaultTaskCycleTime")]
		int m_defaultTaskCycleTime;

		[DataMember(Name = "Enabled")]
		bool m_enabled;

		[DataMember(Name = "SyncShiftTimePercent")]
		int m_syncShiftTimePercent;

		[DataMember(Name = "DivergenceThreshold")]
		int m_divergenceThreshold;

		[DataMember(Name = "RawCmdList")]
		ObservableCollection<ECATRawCmd> m_rawCmdList;

		[DataMember(Name = "AlwaysReadIdentInfo")]
		bool m_alwaysReadIdentInfo;

		/// <summary>
		/// Reset and OnDeserialized both use AcyclicFramesMinPeriod_default (4000); after
		/// deserialization a stored 0 is replaced by that default.
		/// </summary>
		[DataMember(Name = "AcyclicFramesMinPeriod")]
		int m_acyclicFramesMinPeriod;

		[DataMember(Name = "EoE_enable")]
		bool m_EoE_enable;

		[DataMember(Name = "EoE_maxPorts")]
		int m_EoE_maxPorts;

		[DataMember(Name = "EoE_maxFrames")]
		int m_EoE_maxFrames;

		[DataMember(Name = "EoE_maxMACs")]
		int m_EoE_maxMACs;

		/// <summary>
		/// Passed to the native connect and used in the topology file name, e.g. index 2 gives
		/// "master2.xml".
		/// </summary>
		[DataMember(Name = "MasterIdx")]
		byte m_masterIdx;

		[DataMember(Name = "EthernetPort")]
		string m_ethernetPort;

		/// <summary>
		/// A non-empty value switches the frame allocator in GenerateENI into its redundancy mode.
		/// </summary>
		[DataMember(Name = "RedundancyPort")]
		string m_redundancyPort;

		[DataMember(Name = "AssignedPLCTask")]
		string m_assignedPLCTask;

		/// <summary>
		/// Read-only wrappers, created on first access of the matching property over the collection
		/// present at that moment.
		/// </summary>
		ReadOnlyObservableCollection<ECATSyncUnit> m_ROsyncUnitsList;
		ReadOnlyObservableCollection<ECATTask> m_ROtasksList;

		ReadOnlyObservableCollection<ECATRawCmd> m_ROrawCmdList;

		/// <summary>
		/// Both maps are rebuilt by UpdateSlaveAddresses and hold only enabled, visible slaves;
		/// they are not serialized and are recreated by the constructors and OnDeserialized.
		/// </summary>
		Dictionary<UInt16, ECATSlave> m_physAddrToSlaveMap;
		Dictionary<UInt16, ECATSlave> m_autoIncrAddrToSlaveMap;

		/// <summary>
		/// Path from Path.GetTempFileName, a new one for each instance; WriteENI(null) writes here
		/// and local/gateway connections pass it to the native layer.
		/// </summary>
		string m_tempOutputENI;

		/// <summary>
		/// Filled only through the SetAvailable..._FromString methods; not serialized, and the copy
		/// constructor shares the same arrays with the source.
		/// </summary>
		KeyValuePair<string, string>[] m_availableEthernetPorts;
		KeyValuePair<string, string>[] m_availableRedundancyPorts;

		KeyValuePair<string, string>[] m_availablePLCTasks;

		/// <summary>
		/// One static port object shared by every master and exposed through OutputPort.
		/// </summary>
		private static readonly ECATPort s_outputPort = new ECATPort(ECATPortNum.A, ECATPortType.Y_Ethernet, "Master port");
		#endregion attributes

		#region Operations

		/// <summary>
		/// 4000; Reset uses it both for the acyclic frame period and for the default task cycle
		/// time.
		/// </summary>
		const int AcyclicFramesMinPeriod_default = 4 * 1000;

		/// <summary>
		/// The "runas" verb asks the OS to start the process elevated; the call blocks until the
		/// process exits and returns true only for exit code 0. Any exception, for example a
		/// missing file or a refused elevation prompt, is swallowed and reported as false.
		/// </summary>
		bool StartProcessAsAdmin(string filename, string args)
		{
			try
			{
				var startInfo = new ProcessStartInfo(filename, args);
				startInfo.Verb = "runas";
				using Process proc = Process.Start(startInfo);
				proc.WaitForExit();
				return (proc.ExitCode == 0);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Looks for a script next to the executing assembly in a fixed order: first
		/// NetDisable_&lt;commConf&gt;.bat, run with no arguments; then NetDisable.ps1, which needs
		/// commConf to be a numeric index into GetNetworkAdapters. With commConf "2",
		/// NetDisable_2.bat wins if present, otherwise adapter entry 2 is resolved to a system
		/// interface name for the PowerShell script. With neither script present it reports
		/// success.
		/// </summary>
		bool DisableProtocolsOnLocalAdapter(string commConf)
		{
			string basePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			var customBat = basePath + @"\NetDisable_" + commConf + ".bat";
			var standardCmd = basePath + @"\NetDisable.ps1";

			if (System.IO.File.Exists(customBat))
			{
				return StartProcessAsAdmin(customBat, "");
			}
			else if (System.IO.File.Exists(standardCmd))
			{
				int adapterIdx;
				// The PowerShell path only works with a numeric adapter index; any other
				// connection string makes the disable step report failure.
				if (!Int32.TryParse(commConf, out adapterIdx))
					return false;

				// GetNetworkAdapters throws ECATException on a native error; that exception is not
				// caught here and propagates to OnlineConnect.
				string[] adapters = GetNetworkAdapters();
				if (adapters == null || adapterIdx < 0 || adapterIdx >= adapters.Length)
					return false;
				// Only the text before the first tab is the capture adapter name; an entry
				// "name\tdescription" yields "name".
				string pcapAdapterName = adapters[adapterIdx].Split('\t')[0];

				// Passing null makes GetRealNetworkInterface enumerate all system interfaces
				// itself.
				NetworkInterface netIface = GetRealNetworkInterface(pcapAdapterName, null);
				// if it is null, ignore it, because there is an invalid detail: it is removed when we call 'disable' --> don't really disable protocols
				if (netIface == null)
					return true;

				// Script path and interface name are each wrapped in double quotes so that spaces
				// in either survive as single arguments; the execution policy is bypassed for this
				// one invocation.
				return StartProcessAsAdmin(@"PowerShell", @"-ExecutionPolicy bypass -f """ + standardCmd + @""" """ + netIface.Name + @"""");
			}

			// no cusom script, no standard script --> OK
			return true;
		}

		/// <summary>
		/// Same lookup order as the disable step, but the standard NetEnable.ps1 is started without
		/// an adapter argument, so commConf is only used to name the custom batch file.
		/// </summary>
		bool EnableProtocolsOnLocalAdapter(string commConf)
		{
			string basePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			var customBat = basePath + @"\NetEnable_" + commConf + ".bat";
			var standardCmd = basePath + @"\NetEnable.ps1";

			if (System.IO.File.Exists(customBat))
			{
				return StartProcessAsAdmin(customBat, "");
			}
			else if(System.IO.File.Exists(standardCmd))
			{
				return StartProcessAsAdmin(@"PowerShell", @"-ExecutionPolicy bypass -f """ + standardCmd + @"""");
			}

			// no cusom script, no standard script --> OK
			return true;
		}

		/// <summary>
		/// Runs a fixed sequence: hooks the native layer to a DispatchLogger, enables the master,
		/// closes any open connection, builds the connection string, connects, and in local mode
		/// disables protocols on the adapter and then reconnects. The result of that second connect
		/// replaces the first; when the disable script fails the connection stays open but
		/// OkLocalProtocolsNotDisabled is returned. OnlineDisconnect later uses the stored
		/// m_onlineMode and m_onlineCommConf, not these arguments.
		/// </summary>
		public ECATOnlineResult OnlineConnect(ECATOnlineMode mode, string commConf)
		{
			ILogger logger = m_project.Factory.Logger;
			// Only a DispatchLogger can supply the interface the native layer is given; other
			// logger types leave that hook unchanged.
			if (logger != null && logger is DispatchLogger)
			{
				ECATMasterUtils.ECAT_SetAlFrameworkIntf(((DispatchLogger)logger).GetAlInterface());
			}

			// Goes through the property, so it raises PropertyChanged and sets the project's
			// modified flag.
			if (!m_enabled)
				Enabled = true;

			// Closing first keeps the out parameter from overwriting a live handle that would then
			// never be disconnected.
			if (IsOnlineConnected)
				OnlineDisconnect();

			string commString = commConf;

			// En los modos local o Gateway hay que añadir la ruta del ENI
			if ((mode == ECATOnlineMode.ecatOnlineLocal) || (mode == ECATOnlineMode.ecatOnlineGateway))
			{
				// For example commConf "0" becomes "0," followed by the temp ENI path;
				// GetTempFileName only created that file, so its content is whatever
				// WriteENI(null) last wrote.
				commString = commConf + "," + m_tempOutputENI;
			}

			// The out parameter writes straight into m_onlineHandle, which IsOnlineConnected reads
			// just after.
			ECATOnlineResult res = ECATMasterUtils.ECAT_OnlineConnect(mode, commString, m_masterIdx, out m_onlineHandle);
			if ((mode == ECATOnlineMode.ecatOnlineLocal) && IsOnlineConnected)
			{
				// connection OK, disable protocols on local adapter
				if (DisableProtocolsOnLocalAdapter(commConf))
				{
					// Disconnect and reconnect on the same handle field after the protocols are
					// disabled; the original commConf, not commString, was given to the script.
					ECATMasterUtils.ECAT_OnlineDisconnect(m_onlineHandle);
					res = ECATMasterUtils.ECAT_OnlineConnect(mode, commString, m_masterIdx, out m_onlineHandle);
				}
				else
				{
					res = ECATOnlineResult.OkLocalProtocolsNotDisabled;
				}
			}

			// Raised on every call, whether the connection succeeded or not.
			NotifyPropertyChanged("IsOnlineConnected");
			return res;
		}



		public ECATOnlineResult OnlineConnect()
		{
			string commConf = m_onlineCommConf;

			// External string is used only when the configured one is null or empty, e.g. null
			// plus "1" connects with "1".
			if ((String.IsNullOrEmpty(commConf)) && (!String.IsNullOrEmpty(m_externalCommString)))
			{
				commConf = m_externalCommString;
			}

			return OnlineConnect(m_onlineMode, commConf);
		}

		public ECATOnlineResult OnlineDisconnect()
		{
			// Already disconnected returns Ok and runs no script.
			if (!IsOnlineConnected)
				return ECATOnlineResult.Ok;

			ECATOnlineResult ret = ECATMasterUtils.ECAT_OnlineDisconnect(m_onlineHandle);
			// The handle is cleared even when the native disconnect reported an error, so the
			// master always counts as disconnected afterwards.
			m_onlineHandle = UIntPtr.Zero;
			NotifyPropertyChanged("IsOnlineConnected");

			// In local mode the enable script runs after the native disconnect; its failure
			// overrides the native result with OkLocalProtocolsNotEnabled.
			if ((m_onlineMode == ECATOnlineMode.ecatOnlineLocal) && !EnableProtocolsOnLocalAdapter(m_onlineCommConf))
			{
				ret = ECATOnlineResult.OkLocalProtocolsNotEnabled;
			}

			return ret;
		}


		public Version GetServerVersion()
		{
			// Four bytes become major, minor, build and revision; bytes {1,2,0,5} give version
			// 1.2.0.5.
			Byte[] ver = new byte[4];
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetServerVersion(m_onlineHandle, ver);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return new Version(ver[0], ver[1], ver[2], ver[3]);
		}

		public ulong ReadReg(UInt16 slaveIdx, UInt16 address, UInt16 size)
		{
			// Values are returned in a 64-bit ulong, so at most 8 bytes; larger reads go through
			// ReadReg_Array, which has no such limit.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ulong value = 0;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadReg(m_onlineHandle, slaveIdx, address, size, out value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public byte[] ReadReg_Array(UInt16 slaveIdx, UInt16 address, UInt16 size)
		{
			// The buffer is sized from the argument and filled by the native call; size 0 passes
			// an empty array.
			byte[] value = new byte[size];
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadReg(m_onlineHandle, slaveIdx, address, size, value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public void WriteReg(UInt16 slaveIdx, UInt16 address, UInt16 size, ulong value)
		{
			// Same 8-byte limit as ReadReg; the value is passed by reference to the native call.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ECATOnlineResult result = ECATMasterUtils.ECAT_WriteReg(m_onlineHandle, slaveIdx, address, size, ref value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public void WriteReg_Array(UInt16 slaveIdx, UInt16 address, UInt16 size, byte[] value)
		{
			// No size check here: size and the array length are passed independently.
			ECATOnlineResult result = ECATMasterUtils.ECAT_WriteReg(m_onlineHandle, slaveIdx, address, size, value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public UInt32 ReadEEPROM(UInt16 slaveIdx, UInt32 address)
		{
			// Reads return 32 bits while WriteEEPROM takes 16 bits per call.
			UInt32 value = 0;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadEEPROM(m_onlineHandle, slaveIdx, address, out value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public void WriteEEPROM(UInt16 slaveIdx, UInt32 address, UInt16 value)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_WriteEEPROM(m_onlineHandle, slaveIdx, address, value);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public ulong ReadSDO(
			UInt16 slaveIdx,
			UInt16 sendSyncmRegister, UInt16 sendSyncmSize,
			UInt16 recvSyncmRegister, UInt16 recvSyncmSize,
			UInt16 objIndex, byte objSubindex, UInt16 size)
		{
			// The caller supplies the mailbox sync manager registers and sizes for both
			// directions; the scalar form is limited to 8 bytes like the register calls.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ulong value = 0;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadSDO(
				m_onlineHandle, slaveIdx,
				sendSyncmRegister, sendSyncmSize, recvSyncmRegister, recvSyncmSize,
				objIndex, objSubindex, size,
				out value);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public byte[] ReadSDO_Array(
			UInt16 slaveIdx,
			UInt16 sendSyncmRegister, UInt16 sendSyncmSize,
			UInt16 recvSyncmRegister, UInt16 recvSyncmSize,
			UInt16 objIndex, byte objSubindex, UInt16 size)
		{
			// Array form without the 8-byte limit; the buffer length comes from size.
			byte[] value = new byte[size];
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadSDO(
				m_onlineHandle, slaveIdx,
				sendSyncmRegister, sendSyncmSize, recvSyncmRegister, recvSyncmSize,
				objIndex, objSubindex, size,
				value);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public void WriteSDO(
			UInt16 slaveIdx,
			UInt16 sendSyncmRegister, UInt16 sendSyncmSize,
			UInt16 recvSyncmRegister, UInt16 recvSyncmSize,
			UInt16 objIndex, byte objSubindex, UInt16 size, ulong value)
		{
			// 8-byte limit for the scalar form; the value goes by reference to the native call.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ECATOnlineResult result = ECATMasterUtils.ECAT_WriteSDO(
				m_onlineHandle, slaveIdx,
				sendSyncmRegister, sendSyncmSize, recvSyncmRegister, recvSyncmSize,
				objIndex, objSubindex, size,
				ref value);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public void WriteSDO_Array(
			UInt16 slaveIdx,
			UInt16 sendSyncmRegister, UInt16 sendSyncmSize,
			UInt16 recvSyncmRegister, UInt16 recvSyncmSize,
			UInt16 objIndex, byte objSubindex, UInt16 size, byte[] value)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_WriteSDO(
				m_onlineHandle, slaveIdx,
				sendSyncmRegister, sendSyncmSize, recvSyncmRegister, recvSyncmSize,
				objIndex, objSubindex, size,
				value);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}



		public ulong ReadPDOEntry(
			UInt16 slaveIdx,
			UInt16 objIndex, byte objSubindex, UInt16 size, 
			out bool forced)
		{
			// forced is filled by the native call alongside the value; scalar reads are limited to
			// 8 bytes.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ulong value = 0;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadPDOEntry(
				m_onlineHandle, slaveIdx,
				objIndex, objSubindex, size,
				out value, out forced);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public byte[] ReadPDOEntry_Array(
			UInt16 slaveIdx,
			UInt16 objIndex, byte objSubindex, UInt16 size, 
			out bool forced)
		{
			// Buffer of size bytes filled in place, with no upper limit checked here.
			byte[] value = new byte[size];
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadPDOEntry(
				m_onlineHandle, slaveIdx,
				objIndex, objSubindex, size,
				value, out forced);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return value;
		}

		public void WritePDOEntry(
			ECATPdoWriteMode mode,
			UInt16 slaveIdx,
			UInt16 objIndex, byte objSubindex, UInt16 size, ulong value)
		{
			// mode is forwarded unchanged to the native write; scalar writes are limited to 8
			// bytes.
			if (size > 8)
				throw new ArgumentOutOfRangeException("size");

			ECATOnlineResult result = ECATMasterUtils.ECAT_WritePDOEntry(
				m_onlineHandle, mode, slaveIdx,
				objIndex, objSubindex, size,
				ref value);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public void WritePDOEntry_Array(
			ECATPdoWriteMode mode,
			UInt16 slaveIdx,
			UInt16 objIndex, byte objSubindex, UInt16 size, byte[] value)
		{
			{
				// The extra braces only form a nested block; the call behaves like the other array
				// writers.
				ECATOnlineResult result = ECATMasterUtils.ECAT_WritePDOEntry(
					m_onlineHandle, mode, slaveIdx,
					objIndex, objSubindex, size,
					value);

				if (result != ECATOnlineResult.Ok)
					throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
			}
		}

		/// <summary>
		/// Fixed layout for the scan buffer: the fields total 15 bytes, and Size = 16 fixes every
		/// element of the marshalled array at 16 bytes. previousSlave is an index into the same
		/// array and previousPort a port number, and field-wise Equals on these values is what
		/// ScanNetworkAndCompare uses.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
		public struct TScanNetworkSlave
		{
			/// <summary>
			/// vendorID
			/// </summary>
			public UInt32 vendorID;

			/// <summary>
			/// productCode
			/// </summary>
			public UInt32 productCode;

			/// <summary>
			/// Index in the product revision list
			/// </summary>
			public UInt32 revisionNo;

			/// <summary>
			/// Previous slave in the list.
			/// 0xFFFF if none
			/// </summary>
			public UInt16 previousSlave;

			/// <summary>
			/// Previous slave port
			/// -1 if none
			/// </summary>
			public sbyte previousPort;
		}


		/// <summary>
		/// Returns the detected slaves in network order, trimmed to the count the native scan
		/// reports, or null on a scan error instead of throwing.
		/// </summary>
		public TScanNetworkSlave[] ScanNetwork()
		{
			ILogger logger = m_project.Factory.Logger;

			// The running-state check only adds a warning; an ECATException from GetMasterState,
			// for instance when not connected, is ignored so the scan is still attempted.
			try
			{
				if (IsMasterStateRunning(GetMasterState()))
					logger.PrintMessage(DateTime.Now.ToString() + " " + m_name + ": WARNING: when the master is running the scan results may not be up to date", enuLogLevels.LEV_INFO);
			}
			catch (ECATException) {; }

			// 65535 entries of 16 bytes, about 1 MB, are allocated for each scan and handed over
			// with their capacity.
			TScanNetworkSlave[] slaves = new TScanNetworkSlave[UInt16.MaxValue];
			UInt16 count = 0;

			logger.PrintMessage(DateTime.Now.ToString() + " " + m_name + ": Starting Scan Network...", enuLogLevels.LEV_INFO);
			ECATOnlineResult result = ECATMasterUtils.ECAT_ScanNetwork(m_onlineHandle, (uint)slaves.Length, slaves, out count);

			if (result != ECATOnlineResult.Ok)
			{
				logger.PrintMessage(DateTime.Now.ToString() + " " + m_name + ": " + String.Format("ERROR in Network Scan: {0}={1}  ({2})", (int)result, result.GetDescription(), count), enuLogLevels.LEV_ERROR);
				return null;
			}

			logger.PrintMessage(DateTime.Now.ToString() + " " + m_name + ": " + String.Format("Scan Network completed, {0} slaves found", count), enuLogLevels.LEV_INFO);

			// A count of 0 yields an empty array, which callers can tell apart from the null
			// returned on failure.
			Array.Resize(ref slaves, count);
			return slaves;
		}

		/// <summary>
		/// Scans the EtherCAT network and compares it to current configuration
		/// If they differ, a new ECATMaster instance is built with the detected slaves
		/// </summary>
		/// <returns>OK, match; OKNetworkMatching, no match; error</returns>
		public ECATScanNetworkResult ScanNetworkAndCompare(out ECATMaster masterResult)
		{
			// Builds the configured network in the same form as a scan: each enabled slave gives
			// its template identity, the array index of its predecessor (UInt16.MaxValue for the
			// root) and the predecessor port. A match in length and in every element returns
			// OKNetworkMatching with masterResult left null; otherwise masterResult is a fresh
			// master and the result is whatever CreateFromScanResult returns, OK when the build
			// succeeded.
			ILogger logger = m_project.Factory.Logger;
			masterResult = null;

			// GetAllEnabledSlaves marks the root with an Invalid previous port, which the loop
			// below reads back.
			ECATSlave[] enabledSlaves = GetAllEnabledSlaves(true);

			// Dictionary physAddr -> index
			Dictionary<UInt16, UInt16> physAddrToArrayIndex = new Dictionary<ushort, UInt16>();
			// Maps each enabled slave's PhysAddr to its position in enabledSlaves, so predecessors
			// become array indices as in the scan result.
			for (UInt16 i = 0; i < enabledSlaves.Length; i++)
				physAddrToArrayIndex[enabledSlaves[i].PhysAddr] = i;

			List<TScanNetworkSlave> resultFromConfig = new List<TScanNetworkSlave>(enabledSlaves.Length);
			foreach (ECATSlave slave in enabledSlaves)
			{
				ECATPortNum prevPortNum;
				int previousAutoIncrAddr;
				slave.GetPreviousPort(out prevPortNum, out previousAutoIncrAddr);
				UInt16 prevArrayIdx;
				if (prevPortNum == ECATPortNum.Invalid)
					prevArrayIdx = UInt16.MaxValue;
				else
					prevArrayIdx = physAddrToArrayIndex[(UInt16)previousAutoIncrAddr];

				TScanNetworkSlave convertedSlave = new TScanNetworkSlave();
				convertedSlave.vendorID = slave.Template.VendorID;
				convertedSlave.productCode = slave.Template.ProductCode;
				convertedSlave.revisionNo = slave.Template.RevisionNo;
				convertedSlave.previousSlave = prevArrayIdx;
				convertedSlave.previousPort = (sbyte)prevPortNum;
				resultFromConfig.Add(convertedSlave);
			}


			// Scan the network
			TScanNetworkSlave[] resultFromScan = ScanNetwork();
			if (resultFromScan == null)
				return ECATScanNetworkResult.error;


			// Compare
			if (resultFromScan.Length == resultFromConfig.Count)
			{
				bool diferences = false;
				for (int i = 0; i < resultFromScan.Length; i++)
				{
					// Struct Equals compares all five fields by value, so a different revision or
					// different wiring counts as a difference.
					if (!resultFromConfig[i].Equals(resultFromScan[i]))
					{
						diferences = true;
						break;
					}
				}

				if (!diferences)
				{
					logger.PrintMessage("Detected EtherCAT network matches with current project", enuLogLevels.LEV_INFO);
					return ECATScanNetworkResult.OKNetworkMatching;
				}
			}


			// return the new configuration
			masterResult = new ECATMaster();
			return masterResult.CreateFromScanResult(resultFromScan, m_project.Factory);
		}

		/// <summary>
		/// Works in two passes. The first resolves every scanned identity to a catalog template,
		/// logging each miss, and returns unknownSlave if any failed, so all missing slaves are
		/// reported at once. The second builds the tree: previousPort -1 puts the slave in the
		/// top-level list; otherwise the slave already built at index previousSlave is found, and
		/// the new one joins that slave's own list when the port equals its template output port,
		/// or the sub-network on that port otherwise.
		/// </summary>
		private ECATScanNetworkResult CreateFromScanResult(TScanNetworkSlave[] resultSlaves, ECATFactory factory)
		{
			ILogger logger = factory.Logger;

			// Remove all slaves
			m_slavesList.RemoveAllSlaves();
			// The slave tree and hot-connect groups are cleared before the scanned slaves are
			// added.
			RemoveAllHotConnectGroups(false);

			// now put detected ones
			List<ECATSlave> localSlaves = new List<ECATSlave>(resultSlaves.Length);
			List<ECATDeviceTemplate> slaveTemplates = new List<ECATDeviceTemplate>(resultSlaves.Length);
			bool error = false;
			for (int i = 0; i < resultSlaves.Length; i++)
			{
				TScanNetworkSlave resultSlave = resultSlaves[i];

				// construct slaves according with detected network
				string fileName = factory.QueryCatalogForDeviceTemplate(resultSlave.vendorID, resultSlave.productCode, resultSlave.revisionNo, null);
				if (String.IsNullOrEmpty(fileName))
				{
					logger.PrintMessage(String.Format("ERROR: Slave not found in Catalog: VendorID={0:X} ProductCode={1:X} RevisionNo={2:X}",
						resultSlave.vendorID, resultSlave.productCode, resultSlave.revisionNo), enuLogLevels.LEV_ERROR);
					error = true;
					continue;
				}

				ECATDeviceTemplate slaveTemplate = factory.LoadDeviceTemplate(fileName);
				if (slaveTemplate == null)
				{
					logger.PrintMessage(String.Format("ERROR loading slave template from Catalog: {0}", fileName), enuLogLevels.LEV_ERROR);
					error = true;
					continue;
				}

				logger.PrintMessage(String.Format("Slave found: VendorID={0:X} VendorName='{1}' ProductCode={2:X} ProductName='{3:X}' RevisionNo={4:X}",
					resultSlave.vendorID, slaveTemplate.VendorName, resultSlave.productCode, slaveTemplate.Caption, resultSlave.revisionNo), enuLogLevels.LEV_INFO);
				slaveTemplates.Add(slaveTemplate);
			}

			// slaveTemplates[i] lines up with resultSlaves[i] only because every skipped template
			// set error and the method stops here.
			if (error)
				return ECATScanNetworkResult.unknownSlave;

			// and now build it
			for (int i = 0; i < resultSlaves.Length; i++)
			{
				TScanNetworkSlave resultSlave = resultSlaves[i];
				ECATDeviceTemplate slaveTemplate = slaveTemplates[i];
				ECATSlave localSlave = new ECATSlave(slaveTemplate);
				// Removes modules the template added automatically; slaves that still have slots
				// get a warning below.
				localSlave.ClearSubDevices(); // remove automatically mapped/modules

				ECATSlavesList parentNetwork = null;
				if (resultSlave.previousPort == -1)
				{
					// Only the first scanned slave may have previousPort -1, since it is the one
					// attached directly to the master.
					System.Diagnostics.Trace.Assert(localSlaves.Count == 0);
					// idx = 0 (any subsequent slave must not have the '-1' value
					// Append each new slave to the master
					parentNetwork = m_slavesList;
				}
				else
				{
					// localSlaves holds only slaves built earlier, so previousSlave must refer to
					// an earlier scan entry.
					ECATSlave previousLocalSlave = localSlaves[resultSlave.previousSlave];
					// Example: predecessor output port B and previousPort B chains the new slave
					// after it in the same list; previousPort C places it in the predecessor's
					// sub-network on port C.
					if ((int)previousLocalSlave.Template.OutPortNum == resultSlave.previousPort)
						parentNetwork = (ECATSlavesList)previousLocalSlave.Parent;
					else
						parentNetwork = previousLocalSlave.GetSubNetwork((ECATPortNum)resultSlave.previousPort);
				}

				// The badTopology returns leave the slaves added so far in this master.
				if (parentNetwork == null)
				{
					logger.PrintMessage(String.Format("ERROR: Can not find previous slave: slave {0}, prev. slave {1}, prev. port {2}",
						i, resultSlave.previousSlave, resultSlave.previousPort), enuLogLevels.LEV_ERROR);
					return ECATScanNetworkResult.badTopology;
				}

				if (!parentNetwork.AddSlave(localSlave))
				{
					logger.PrintMessage(String.Format("ERROR: Can not add slave to its previous: slave {0}, prev. slave {1}, prev. port {2}",
						i, resultSlave.previousSlave, resultSlave.previousPort), enuLogLevels.LEV_ERROR);
					return ECATScanNetworkResult.badTopology;
				}

				if (localSlave.SlotsCount != 0)
					logger.PrintMessage(String.Format("WARNING: Slave '{0}' has slots/modules, remember to configure them", localSlave.Name), enuLogLevels.LEV_WARNING);

				localSlaves.Add(localSlave);
			}

			return ECATScanNetworkResult.OK;
		}


		public ECATMasterState GetMasterState()
		{
			ECATMasterState state;
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetMasterState(m_onlineHandle, out state);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return state;
		}

		public void SetMasterState(ECATMasterState state)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_SetMasterState(m_onlineHandle, state);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		/// <summary>
		/// Polls every 500 ms and checks the timeout before each sleep. With timeOutMs 2000 the
		/// state is read after 500, 1000, 1500 and 2000 ms, and the next check throws code 21. With
		/// timeOutMs 0 or less it throws on the first pass, even if the master is already in the
		/// requested state. Errors from GetMasterState propagate unchanged.
		/// </summary>
		internal void SetMasterStateAndWait(ECATMasterState state, int timeOutMs)
		{
			SetMasterState(state);

			const int stepTime = 500;
			int waited = 0;

			ECATMasterState currentState;
			do
			{
				if (waited >= timeOutMs)
					throw new ECATException(21, "Timeout while setting master state");
				System.Threading.Thread.Sleep(stepTime);
				waited += stepTime;

				currentState = GetMasterState();
			} while (currentState != state);
		}

		public ECATSlaveState GetSlaveState(UInt16 slaveIdx)
		{
			ECATSlaveState state;
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetSlaveState(m_onlineHandle, slaveIdx, out state);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return state;
		}

		public void SetSlaveState(UInt16 slaveIdx, ECATSlaveState state)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_SetSlaveState(m_onlineHandle, slaveIdx, state);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}


		public ECATSlave.ECATSlaveEmergency GetSlaveLastEmergency(UInt16 slaveIdx)
		{
			// retEmergency.data is passed as the buffer for the native call to fill, while the
			// other fields are filled through out parameters.
			ECATSlave.ECATSlaveEmergency retEmergency =
				new ECATSlave.ECATSlaveEmergency();

			ECATOnlineResult result = ECATMasterUtils.ECAT_GetSlaveLastEmergency(
				m_onlineHandle,
				slaveIdx,
				out retEmergency.errorCnt,
				out retEmergency.code,
				out retEmergency.reg,
				retEmergency.data);

			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return retEmergency;
		}

		public string[] GetNetworkAdapters()
		{
			string[] names;
			// The entries come from the native layer; DisableProtocolsOnLocalAdapter takes the
			// text before the first tab of an entry as the adapter name.
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetNetworkAdapters(out names);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return names;
		}

		/// <summary>
		/// Maps a capture adapter name to a system NetworkInterface by its Id. The name must be the
		/// fixed prefix plus exactly 38 characters, which are then compared with each interface Id.
		/// Names with any other prefix or length give null, and so does no match. allNetInterfaces
		/// lets a caller reuse one enumeration across many calls.
		/// </summary>
		[ComVisible(false)]
		public NetworkInterface GetRealNetworkInterface(string pcapAdapterName, NetworkInterface[] allNetInterfaces)
		{
			if (String.IsNullOrEmpty(pcapAdapterName))
				throw new ArgumentNullException("pcapAdapterName");
			if (!pcapAdapterName.StartsWith(@"rpcap://\Device\NPF_"))
				return null;

			// The prefix has 20 characters, so the only accepted length is 20 + 32 + 2 + 4 = 58.
			if (pcapAdapterName.Length != @"rpcap://\Device\NPF_".Length + 32 + 2 /* braces */ + 4 /* dashes */)
				return null;

			string realAdapterId = pcapAdapterName.Substring(@"rpcap://\Device\NPF_".Length, 32 + 2 + 4);

			if (allNetInterfaces == null)
				allNetInterfaces = NetworkInterface.GetAllNetworkInterfaces();

			foreach(NetworkInterface iface in allNetInterfaces)
			{
				// Plain string equality, so the comparison is case-sensitive.
				if (iface.Id == realAdapterId)
					return iface;
			}

			return null;
		}
		#endregion Operations

		#region Properties
		public bool IsOnlineConnected
		{
			get { return m_onlineHandle != UIntPtr.Zero; }
		}

		public ECATOnlineMode OnlineMode
		{
			get { return m_onlineMode; }
			set { SetProperty(ref m_onlineMode, value); }
		}

		public string OnlineCommConf
		{
			get { return m_onlineCommConf; }
			set { SetProperty(ref m_onlineCommConf, value); }
		}
		public string ExternalCommString
		{
			get { return m_externalCommString; }
			// Bypasses SetProperty, so setting it raises no PropertyChanged and does not mark the
			// project modified.
			set { m_externalCommString = value; }
		}

		internal UIntPtr OnlineHandle
		{
			get { return m_onlineHandle; }
		}
		#endregion



		#region Gateway mode

		/// <summary>
		/// Temporarily turns off DC and forces a 5000 cycle time on the default task, validates,
		/// writes the temp ENI only when validation succeeds, then restores both values. With
		/// DCSupported false, GetDCRefClockSlave returns null, so the ENI gets no DC commands, a
		/// zero input shift time and no DC init commands. The forced cycle time reaches the ENI
		/// through the synthetic default task in GenerateENI.
		/// </summary>
		public ECATError WriteENIForLocalMaster()
		{
			if (GetDCRefClockSlave(null) != null)
			{
				ILogger logger = m_project.Factory.Logger;
				logger.PrintMessage("INFO: DC is not supported on local/gateway connections, will be automatically disabled", enuLogLevels.LEV_INFO);
			}

			bool oldDC = DCSupported;
			DCSupported = false;
			int oldCycleTime = m_defaultTaskCycleTime;
			// Written directly to the field, so no notification or modified flag is raised while
			// it is swapped.
			m_defaultTaskCycleTime = 5000; // 5ms, always. Hardcode it so this is not affected by project load

			ECATError ret = Validate();
			if (ret.Code == ECATErrorCode.OK)
			{
				WriteENI(null); // work file
			}

			DCSupported = oldDC;
			m_defaultTaskCycleTime = oldCycleTime;

			return ret;
		}
		#endregion


		#region FoE
		public ulong StartFoEDownload(UInt16 slaveIdx, string filename, ECATFoEDirection direction, UInt32 password)
		{
			// Backslashes become forward slashes before the name reaches the native call, e.g.
			// "dir\fw.bin" becomes "dir/fw.bin".
			filename = filename.Replace('\\', '/');

			ulong foeHandle;
			// The returned handle identifies this transfer for FoEDownloadProgress and
			// StopFoEDownload.
			ECATOnlineResult result = ECATMasterUtils.ECAT_StartFoEDownload(m_onlineHandle, slaveIdx, filename, direction, password, out foeHandle);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return foeHandle;
		}

		public void FoEDownloadProgress(ulong foeHandle,
			out string filename, out ECATFoEState state, out ECATFoEDirection direction,
			out UInt32 fileSize, out UInt32 dataLeftSize,
			out UInt32 errorCode, out ECATMBXError mbxError)
		{
			// A 256-character buffer whose capacity is passed to the native call as the maximum
			// name length.
			StringBuilder filenameBuilder = new StringBuilder(256);

			ECATOnlineResult result = ECATMasterUtils.ECAT_FoEDownloadProgress(
				m_onlineHandle, foeHandle, 
				filenameBuilder, (ushort)filenameBuilder.Capacity,
				out state, out direction,
				out fileSize, out dataLeftSize,
				out errorCode, out mbxError);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			filename = filenameBuilder.ToString();
		}

		public void StopFoEDownload(ulong foeHandle)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_StopFoEDownload(m_onlineHandle, foeHandle);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

		}
		#endregion

		#region InitCmdLog API
		public void GetInitCmdLogStatus(out UInt32 firstIdx, out UInt32 lastIdx)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetInitCmdLogStatus(m_onlineHandle, out firstIdx, out lastIdx);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));
		}

		public ECATInitCmdLog[] ReadInitCmdLogs(UInt32 firstIdx, byte maxRecords)
		{
			// The buffer has room for maxRecords entries; only the retRecords the native call
			// reports are converted.
			ECATMasterUtils.TInitCmdLog[] cmdLogs = new ECATMasterUtils.TInitCmdLog[maxRecords];
			byte retRecords;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadInitCmdLogs(m_onlineHandle, firstIdx, maxRecords, cmdLogs, out retRecords);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			ECATInitCmdLog[] retArr = new ECATInitCmdLog[retRecords];
			for (int i = 0; i < retRecords; i++)
			{
				string slaveName;
				// Physical address 0 is labelled "Master"; other addresses go through the lookup
				// map and get a null name when no slave matches, so the map must be current.
				if (cmdLogs[i].slavePhyAddress == 0)
					slaveName = "Master";
				else
				{
					ECATSlave slave = FindSlaveByPhysAddr(cmdLogs[i].slavePhyAddress);
					slaveName = (slave != null) ? slave.Name : null;
				}

				retArr[i] = new ECATInitCmdLog(cmdLogs[i], slaveName);
			}

			return retArr;
		}

		public class ECATFullMasterState
		{
			public ECATMasterState state;
			public ECATMasterState targetState;
			public ECATDCState dcState;
			public ECATNetworkState netState;
			public bool drivesClock;
		}

		public ECATFullMasterState GetFullMasterState()
		{
			ECATFullMasterState ret = new ECATFullMasterState();

			// Every field of the new object is filled through out parameters in one native call.
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetFullMasterState(m_onlineHandle, out ret.state, out ret.targetState, out ret.dcState, out ret.netState, out ret.drivesClock);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return ret;
		}
		#endregion


		#region DebugLog API
		public void GetDebugLogStatus(out UInt32 firstIdx, out UInt32 lastIdx)
		{
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetDebugLogStatus(m_onlineHandle, out firstIdx, out lastIdx);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

		}

		public ECATDebugLog[] ReadDebugLogs(UInt32 firstIdx, byte maxRecords)
		{
			// Same pattern as the init command log: a buffer of maxRecords entries, of which
			// retRecords are converted.
			ECATMasterUtils.TDebugLog[] debugLogs = new ECATMasterUtils.TDebugLog[maxRecords];
			byte retRecords;
			ECATOnlineResult result = ECATMasterUtils.ECAT_ReadDebugLogs(m_onlineHandle, firstIdx, maxRecords, debugLogs, out retRecords);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			ECATDebugLog[] retArr = new ECATDebugLog[retRecords];
			for (int i = 0; i < retRecords; i++)
			{
				retArr[i] = new ECATDebugLog(debugLogs[i]);
			}

			return retArr;
		}
		#endregion

		#region Redundancy support
		public class ECATRedundancyState
		{
			public bool isConfigured;
			public bool isActive;
			public ushort numSlavesFront;
			public ushort numSlavesBack;
		}

		public ECATRedundancyState GetRedundancyState()
		{
			ECATRedundancyState redState = new ECATRedundancyState();

			// All four fields are filled by the native call through out parameters.
			ECATOnlineResult result = ECATMasterUtils.ECAT_GetRedundancyState(m_onlineHandle, out redState.isConfigured, out redState.isActive, out redState.numSlavesFront, out redState.numSlavesBack);
			if (result != ECATOnlineResult.Ok)
				throw new ECATException((byte)result, EnumExtensionMethods.GetDescription(result));

			return redState;
		}
		#endregion



		// Deserialization has bugs, if you don't call it...
		internal ECATMaster()
		{
			// The slave list must exist before Reset, which clears it; the project stays null
			// until set through Project.
			m_slavesList = new ECATSlavesList(ECATPortNum.A, this);
			m_project = null;
			m_tempOutputENI = System.IO.Path.GetTempFileName();
			Reset();
		}

		~ECATMaster()
		{
			// Closes a native connection still open when the object is finalized.
			OnlineDisconnect();
		}

		public virtual ECATMaster Clone(bool fullCopy)
		{
			return new ECATMaster(this, fullCopy);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="src">Source instance</param>
		private ECATMaster(ECATMaster src, bool fullCopy)
		{
			// Copies configuration into a detached master: the name gets "_1" appended ("Main"
			// becomes "Main_1"), the project is null and a new temp ENI file is made. Slaves and
			// hot-connect groups are cloned as Full or IdentKeepingIdentity according to fullCopy;
			// tasks, sync units and raw commands are cloned with this master as parent, and the
			// MAC arrays are copied.
			if (src == null)
				throw new ArgumentNullException("masterInstance");

			m_physAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();
			m_autoIncrAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();
			// Set before the slave tree is cloned, as the other constructors and OnDeserialized
			// do.
			DCSupported = true;

			// First copies names, they may be referenced
			m_name = src.m_name + "_1";

			// And now independent things: slaves don't depend on masters/tasks
			m_slavesList = src.m_slavesList.Clone2(this, fullCopy ? SlaveCloneType.Full : SlaveCloneType.IdentKeepingIdentity);
			m_project = null;
			m_destinationMAC = (byte[])src.m_destinationMAC.Clone();
			m_sourceMAC = (byte[])src.m_sourceMAC.Clone();
			m_defaultTaskCycleTime = src.m_defaultTaskCycleTime;
			m_enabled = src.m_enabled;

			m_syncShiftTimePercent = src.m_syncShiftTimePercent;
			m_divergenceThreshold = src.m_divergenceThreshold;
			m_alwaysReadIdentInfo = src.m_alwaysReadIdentInfo;
			m_acyclicFramesMinPeriod = src.m_acyclicFramesMinPeriod;

			m_tasksList = new ObservableCollection<ECATTask>();
			foreach (ECATTask item in src.m_tasksList)
				m_tasksList.Add(item.Clone(this));

			m_syncUnitsList = new ObservableCollection<ECATSyncUnit>();
			foreach (ECATSyncUnit item in src.m_syncUnitsList)
				m_syncUnitsList.Add(item.Clone(this));

			m_rawCmdList = new ObservableCollection<ECATRawCmd>();
			foreach (ECATRawCmd item in src.m_rawCmdList)
				m_rawCmdList.Add(item.Clone(this));

			m_EoE_enable = src.m_EoE_enable;
			m_EoE_maxFrames = src.m_EoE_maxFrames;
			m_EoE_maxMACs = src.m_EoE_maxMACs;
			m_EoE_maxPorts = src.m_EoE_maxPorts;

			m_hotConnectGroupsList = new List<ECATHotConnectGroup>();
			foreach (ECATHotConnectGroup item in src.m_hotConnectGroupsList)
				m_hotConnectGroupsList.Add(item.Clone2(this, fullCopy ? SlaveCloneType.Full : SlaveCloneType.IdentKeepingIdentity));

			m_tempOutputENI = System.IO.Path.GetTempFileName();


			m_onlineMode = src.m_onlineMode;
			m_onlineCommConf = src.m_onlineCommConf;

			m_ethernetPort = src.m_ethernetPort;
			m_redundancyPort = src.m_redundancyPort;
			// These port and task arrays are shared with the source, not copied.
			m_availableEthernetPorts = src.m_availableEthernetPorts;
			m_availableRedundancyPorts = src.m_availableRedundancyPorts;

			m_assignedPLCTask = src.m_assignedPLCTask;
			m_availablePLCTasks = src.m_availablePLCTasks;

			// Rebuilds the address maps, which were created empty above, for the cloned tree.
			UpdateSlaveAddresses(); // just to be sure
		}

		public void Reset()
		{
			// Restores defaults for everything except the name, the master index and the project;
			// the slave list is emptied while the other collections are replaced by new instances.
			DCSupported = true;

			// must go before enabled = true, to call the observer with an empty master list
			m_slavesList.RemoveAllSlaves();

			m_enabled = true; // avoids calls to factory, et al.

			m_physAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();
			m_autoIncrAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();
			m_destinationMAC = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
			m_sourceMAC = new byte[] { 0x0, 0, 0, 0, 0, 1 };
			m_defaultTaskCycleTime = AcyclicFramesMinPeriod_default;
			m_syncShiftTimePercent = 30;
			m_divergenceThreshold = 250;
			m_acyclicFramesMinPeriod = AcyclicFramesMinPeriod_default;
			m_tasksList = new ObservableCollection<ECATTask>();
			m_syncUnitsList = new ObservableCollection<ECATSyncUnit>();
			m_rawCmdList = new ObservableCollection<ECATRawCmd>();
			m_hotConnectGroupsList = new List<ECATHotConnectGroup>();
			m_alwaysReadIdentInfo = false;
			m_EoE_enable = false;
			m_EoE_maxPorts = 4;
			m_EoE_maxFrames = 160;
			m_EoE_maxMACs = 100;

			m_onlineMode = ECATOnlineMode.ecatOnlineRemote;
			// Default remote connection string; its meaning is decided by the native layer.
			m_onlineCommConf = "GDB:0,1000#TCPIP:0.0.0.0/5000";
			m_ethernetPort = "";
			m_redundancyPort = "";
			m_assignedPLCTask = "";
			// Without a project this does nothing, as in the internal constructor.
			SetModifiedFlag();
		}

		public void MoveAllSlavesFromMaster(ECATMaster otherMaster, bool append, bool moveHotConnectGroups)
		{
			// With append false the current slaves are removed first; with append true the moved
			// slaves are added after them.
			if (!append)
				m_slavesList.RemoveAllSlaves();
			// buffer first, because MoveAllSlavesFromNetwork will detach the slaves
			ECATSlave[] otherNetwork = otherMaster.m_slavesList.ToArray();
			// Detaching from the other master before adding keeps a slave from having two parents.
			otherMaster.m_slavesList.RemoveAllSlaves();
			foreach (ECATSlave slave in otherNetwork)
				m_slavesList.AddSlave(slave);

			// Hot-connect groups move the same way: snapshot, detach from the other master, then
			// attach here.
			if (moveHotConnectGroups)
			{
				if (!append)
					RemoveAllHotConnectGroups(false);
				ECATHotConnectGroup[] otherGrps = otherMaster.m_hotConnectGroupsList.ToArray();
				otherMaster.RemoveAllHotConnectGroups(false);
				foreach (ECATHotConnectGroup grp in otherGrps)
					AddHotConnectGroup(grp);
			}
		}

		/// <summary>
		/// Gets all the ENABLED slaves of this master, with some topology information into.
		/// Also propagates DC Mode down
		/// </summary>
		/// <returns></returns>
		public ECATSlave[] GetAllEnabledSlaves(bool includeHCgroups = true)
		{
			// Gathers enabled slaves in tree order: the first enabled top-level slave becomes the
			// root, and DoActionOnAllEnabledSlaves adds the rest starting from its index.
			// Hot-connect slaves are appended after the main network, so they always come last,
			// which the address numbering and the ENI ordering rely on. With no enabled top-level
			// slave only hot-connect slaves, if any, are returned.
			List<ECATSlave> resultList = new List<ECATSlave>();

			int arrayIdx;
			ECATSlave rootSlave = m_slavesList.FindNextEnabledSlave(0, out arrayIdx);
			if (rootSlave != null)
			{
				// raiz-> tiene el puerto A (0), previous slave -1
				rootSlave.SetPreviousPort(ECATPortNum.Invalid, -1); // raiz
				rootSlave.SetTopologyPreviousPort(ECATPortNum.Invalid, "Master");
				resultList.Add(rootSlave);

				// Prepare action to add the slaves to the enabled list
				Action<ECATSlave> addToResult = delegate(ECATSlave slave)
				{
					resultList.Add(slave);
				};

				// hijos directos
				rootSlave.DoActionOnAllEnabledSlaves(arrayIdx, addToResult);
			}

			if (includeHCgroups)
			{
				foreach (ECATHotConnectGroup hot in m_hotConnectGroupsList)
					hot.GetAllEnabledSlaves(resultList);
			}

			return resultList.ToArray();
		}

		/// <summary>
		/// Gets all the DISABLED/ENABLED slaves of this master, with some topology information into.
		/// Also propagates DC Mode down
		/// </summary>
		/// <returns></returns>
		public ECATSlave[] GetAllSlaves(bool includeHCgroups = true)
		{
			List<ECATSlave> resultList = new List<ECATSlave>();
			// Unlike GetAllEnabledSlaves, disabled slaves are included and no topology data is
			// written.
			Utils.GetAllSlavesHelper(m_slavesList, resultList, false);

			if (includeHCgroups)
			{
				foreach (ECATHotConnectGroup hot in m_hotConnectGroupsList)
					Utils.GetAllSlavesHelper(hot, resultList, false);
			}

			return resultList.ToArray();
		}

		public ECATSlave FindSlaveByPhysAddr(UInt16 physAddr)
		{
			ECATSlave foundSlave;
			// Only finds slaves present at the last UpdateSlaveAddresses; later edits to the tree
			// are not seen until it runs again.
			if (m_physAddrToSlaveMap.TryGetValue(physAddr, out foundSlave))
			{
				return foundSlave;
			}

			return null;
		}

		public ECATSlave FindSlaveByAutoIncrAddr(UInt16 autoIncrAddr)
		{
			ECATSlave foundSlave;
			if (m_autoIncrAddrToSlaveMap.TryGetValue(autoIncrAddr, out foundSlave))
			{
				return foundSlave;
			}

			return null;
		}

		/// <summary>
		/// Fills PhysAddr and AutoIncrAddr for each ENABLED and VISIBLE slave, copying it into a dictionary
		/// for a faster search
		/// Hot Connect Slaves are put AFTER the normal ones
		/// </summary>
		public void UpdateSlaveAddresses()
		{
			// Numbers enabled, visible slaves in GetAllEnabledSlaves order. Slaves without a
			// manual address get physical addresses counting up from 1001. Auto-increment
			// addresses count down from 0 as an unchecked UInt16, so 0 is followed by 65535.
			// Example with three slaves where the second has manual address 300: physical 1001,
			// 300, 1002; auto-increment 0, 65535, 65534.
			const UInt16 AUTOINCR_BASE = 1001;
			UInt16 AUTOINCR_CURR = AUTOINCR_BASE;

			const UInt16 FIXED_BASE = 0x0000;
			UInt16 FIXED_CURR = FIXED_BASE;

			m_physAddrToSlaveMap.Clear();
			m_autoIncrAddrToSlaveMap.Clear();
			ECATSlave[] slavesArray = GetAllEnabledSlaves(true); // tree recurse calls
			foreach (ECATSlave subSlave in slavesArray)
			{
				// Invisible slaves use up no address and are left out of both maps.
				if (subSlave.Invisible) // hot-connect boxes
					continue;

				if (!subSlave.ManualPhysAddr)
				{
					subSlave.ForcePhysAddr(AUTOINCR_CURR);
					AUTOINCR_CURR++;
				}

				subSlave.ForceAutoIncrAddr(FIXED_CURR);
				FIXED_CURR--;

				// Manual addresses are not checked for collisions here; when two slaves share one,
				// the later slave replaces the earlier in the map.
				m_physAddrToSlaveMap[subSlave.PhysAddr] = subSlave;
				m_autoIncrAddrToSlaveMap[subSlave.AutoIncrAddr] = subSlave;
			}
		}


		/// <summary>
		/// Returns the first error found, checking in order each visible enabled slave's name,
		/// physical address, DC timings, slot minimums and sync-unit grouping, then each
		/// hot-connect group's first slave. The default ECATError is the success value that callers
		/// such as WriteENIForLocalMaster compare with ECATErrorCode.OK.
		/// </summary>
		public ECATError Validate()
		{
			// Names
			HashSet<string> names = new HashSet<string>();

			HashSet<int> physAddrs = new HashSet<int>();

			int taskCycleTime = GetDefaultTaskCycleTime();
			Dictionary<ECATSyncUnit, ECATHotConnectGroup> usedSyncUnits = new Dictionary<ECATSyncUnit, ECATHotConnectGroup>();

			// get all unique enabled slaves
			ECATSlave[] allSlaves = GetAllEnabledSlaves(true);

			foreach (ECATSlave slave in allSlaves)
			{
				if (slave.Invisible)
					continue; // hot-connect boxes, not really a slave --> not used in Validate()

				if (names.Contains(slave.Name))
					return new ECATError(ECATErrorCode.DuplicateSlaveName, slave, "Name", slave.Name);

				if (physAddrs.Contains(slave.PhysAddr))
					return new ECATError(ECATErrorCode.DuplicateSlavePhysAddr, slave, "PhysAddr", slave.PhysAddr);

				names.Add(slave.Name);
				physAddrs.Add(slave.PhysAddr);

				// Any Sync0/DC configuration?
				if (DCSupported && slave.DCEnabled && slave.Sync1Enable)
				{
					int cycleTime = Utils.us2ns(slave.GetSUCycleTimeForDC(taskCycleTime));
					int shiftTime = GetInputsShiftTime(allSlaves);

					// Performs the complete calculation
					int sync0CycleTime;
					int sync0ShiftTime;
					int sync1CycleTime;
					int sync1ShiftTime;
					slave.CalcDCTimings(cycleTime, shiftTime,
										out sync0CycleTime, out sync0ShiftTime, out sync1CycleTime, out sync1ShiftTime);

					// Fails when Sync1 is not a whole multiple of a non-zero Sync0, or when Sync0
					// is 0 but Sync1 is not. Sync0 1,000,000 with Sync1 2,500,000 leaves 500,000
					// and fails; Sync1 2,000,000 passes.
					if (sync0CycleTime != 0 && (sync1CycleTime % sync0CycleTime != 0) ||
						(sync0CycleTime == 0 && sync1CycleTime != 0))
						return new ECATError(ECATErrorCode.Sync1CycleNotMultipleOfSync0Cycle, slave, "Sync1CycleTime", slave.Sync1CycleTime);

					// Strictly less is required: with Sync0 0 and a Sync1 shift of 0, 0 >= 0
					// fails.
					if (sync1ShiftTime >= sync0CycleTime)
						return new ECATError(ECATErrorCode.Sync1ShiftNotLessThenSync0Cycle, slave, "Sync1ShiftTime", slave.Sync1ShiftTime);

					// other bounds will be checked in Slave.Validate
				}

				// min instances count for this slot
				ECATSlot minInstSlot = slave.ValidateSlots(); // also sets ParentTreeNode
				if (minInstSlot != null)
				{
					return new ECATError(ECATErrorCode.SlotsMinInstancesError, slave, null, minInstSlot.Name, null, "treeSlots", minInstSlot);
				}


				// also check that all slaves in HOTCONNECT groups have the same assignation
				// (assuming the previous checks have been done for all slaves -inside and outside hc groups-)
				ECATHotConnectGroup HCgrp = slave.GetParentHotConnectGroup();

				// usedSyncUnits records the hot-connect group, or null, of the first slave using
				// each sync unit. A later slave on the same unit from a different group, including
				// main network versus group, fails.
				foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList)
				{
					// local cyclic slaves have this set to null
					if (assign.SyncUnit != null)
					{
						ECATHotConnectGroup prevHCgroup;
						if (usedSyncUnits.TryGetValue(assign.SyncUnit, out prevHCgroup))
						{
							if (HCgrp != prevHCgroup)
								return new ECATError(ECATErrorCode.SyncUnitWithDifferentHotConnectGroups, this, null, slave.Name, null, "gridSUAssign", assign);
						}
						else
						{
							usedSyncUnits[assign.SyncUnit] = HCgrp;
						}
					}
					else if (HCgrp != null) // if the group is null we can ignore this err, because there was a previous error: local cyclic slave not allowed in hot-connect
					{
						return new ECATError(ECATErrorCode.InHotConnectButNotAssignedToSyncUnit, this, null, slave.Name, null, "gridSUAssign", assign);
					}
				}
			}

			// Runs only after every slave passed; a group's first enabled slave must have
			// identification checking on.
			foreach (ECATHotConnectGroup grp in m_hotConnectGroupsList)
			{
				ECATSlave firstHotGrpSlave = grp.GetFirstEnabledSlave();
				if (firstHotGrpSlave != null && !firstHotGrpSlave.CheckIdentification)
				{
					return new ECATError(ECATErrorCode.FirstSlaveInHotConnectGroupWithoutIdent, firstHotGrpSlave, null, firstHotGrpSlave.Name);
				}
			}

			return new ECATError();
		}

		internal int GetDefaultTaskCycleTime()
		{
			// The task with the largest Priority number wins; with no tasks the stored default
			// cycle time applies.
			ECATTask taskLowestPriority = GetLowestPriorityTask(null);
			if (taskLowestPriority != null)
				return taskLowestPriority.CycleTime;
			return m_defaultTaskCycleTime;
		}

		/// <summary>
		/// The shiftTime parameter for calculations must be equal for any slave in the network,
		/// while DC is Enabled. This method calculates it, by adding some offset
		/// to the master shift time
		/// </summary>
		/// <returns>the shiftTime to use with all slaves into the network while DC is enabled</returns>
		public int GetInputsShiftTime(ECATSlave[] allSlaves)
		{
			// Example: four visible slaves give 8000 + 4 × 1300 = 13200; invisible hot-connect
			// boxes add nothing.
			if (allSlaves == null)
			{
				allSlaves = GetAllEnabledSlaves(true);
			}

			const int masterShiftTime = 8000; // Master --> Read inputs
			const int tBusTransmission = 1300;

			int shiftTime = masterShiftTime;
			foreach (ECATSlave slave in allSlaves)
			{
				if (!slave.Invisible) // Hot-Connect specific (boxes, not used in calculations)
					shiftTime += tBusTransmission;
			}
			return shiftTime;
		}

		public ECATSlave GetDCRefClockSlave(ECATSlave[] allSlaves)
		{
			if (!DCSupported)
				return null;

			if (allSlaves == null)
				allSlaves = GetAllEnabledSlaves(true);

			// The first slave in enabled order with DC on or assigned to the local cyclic unit
			// becomes the reference clock; with DC unsupported there is none.
			return allSlaves.FirstOrDefault(item => item.DCEnabled || item.AssignLocalCyclicUnit);
		}

		/// <summary>
		/// Not serialized; the constructors, Reset and OnDeserialized set it to true, and only
		/// WriteENIForLocalMaster turns it off for a while.
		/// </summary>
		public bool DCSupported
		{
			get;
			set;
		}



		#region Tasks

		public int TasksCount
		{
			get { return m_tasksList.Count; }
		}

		public ECATTask GetTask(int i)
		{
			// Index-based COM-friendly access; an index out of range throws.
			return m_tasksList[i];
		}

		[ComVisible(false)]
		public ReadOnlyObservableCollection<ECATTask> TasksList
		{
			get
			{
				if (m_ROtasksList == null)
					m_ROtasksList = new ReadOnlyObservableCollection<ECATTask>(m_tasksList);
				return m_ROtasksList;
			}
		}

		/// <summary>
		/// Adds a new ECATTask in this master
		/// </summary>
		/// <param name="task"></param>
		/// <returns></returns>
		public bool AddTask(ECATTask task)
		{
			// Returns false, not an exception, for null, for the same instance or for a task with
			// the same TaskId.
			if (task == null)
				return false;

			// Check duplicates
			foreach (ECATTask item in m_tasksList)
			{
				if (item == task || item.TaskId == task.TaskId)
					return false;
			}

			m_tasksList.Add(task);
			task.Parent = this;
			SetModifiedFlag();
			return true;
		}

		/// <summary>
		/// Removes the specified task from the master
		/// And removes it where it was used
		/// </summary>
		/// <param name="task"></param>
		/// <returns></returns>
		public bool RemoveTask(ECATTask task)
		{
			if (task == null)
				return false;
			// Unknown tasks return false without touching any slave.
			if (!m_tasksList.Remove(task))
				return false;
			task.Parent = null;

			// remove task where it was used
			foreach (ECATSlave slave in GetAllSlaves(true))
				foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList)
				if (assign.Task == task)
					assign.Task = null; // not used

			SetModifiedFlag();
			return true;
		}

		internal ECATTask GetLowestPriorityTask(IEnumerable<ECATTask> tasksList)
		{
			// Passing null searches the master's own tasks; GenerateENI passes only the tasks
			// referenced by slaves.
			if (tasksList == null)
				tasksList = m_tasksList;

			ECATTask task = null;
			foreach (ECATTask item in tasksList)
			{
				// A larger Priority number means a lower priority and ties keep the first;
				// priorities 1, 5, 5 pick the first task with 5.
				if (task == null || item.Priority > task.Priority)
					task = item;
			}
			return task;
		}
		#endregion Tasks

		#region SyncUnits
		public int SyncUnitsCount
		{
			get { return m_syncUnitsList.Count; }
		}

		public ECATSyncUnit GetSyncUnit(int i)
		{
			return m_syncUnitsList[i];
		}

		public ECATSyncUnit FindSyncUnit(string name)
		{
			foreach (ECATSyncUnit sUnit in m_syncUnitsList)
			{
				if (sUnit.Name == name)
					return sUnit;
			}
			return null;
		}

		[ComVisible(false)]
		public ReadOnlyObservableCollection<ECATSyncUnit> SyncUnitsList
		{
			get
			{
				if (m_ROsyncUnitsList == null)
					m_ROsyncUnitsList = new ReadOnlyObservableCollection<ECATSyncUnit>(m_syncUnitsList);
				return m_ROsyncUnitsList;
			}
		}

		/// <summary>
		/// Adds a new SyncUnit in this master
		/// </summary>
		/// <param name="syncUnit"></param>
		/// <returns></returns>
		public bool AddSyncUnit(ECATSyncUnit syncUnit)
		{
			// Unlike AddTask, a null argument throws; duplicates by instance or by Name return
			// false.
			if (syncUnit == null)
				throw new ArgumentNullException("syncUnit");			
			foreach (ECATSyncUnit item in m_syncUnitsList)
			{
				if (item == syncUnit || item.Name == syncUnit.Name)
					return false;
			}

			m_syncUnitsList.Add(syncUnit);
			syncUnit.Parent = this;
			SetModifiedFlag();
			return true;
		}


		/// <summary>
		/// Removes the specified syncUnit from the master
		/// And removes it from where it was used
		/// </summary>
		/// <param name="syncUnit"></param>
		/// <returns></returns>
		public bool RemoveSyncUnit(ECATSyncUnit syncUnit)
		{
			if (syncUnit == null)
				throw new ArgumentNullException("syncUnit");
			// Unknown units return false without touching any slave.
			if (!m_syncUnitsList.Remove(syncUnit))
				return false;
			syncUnit.Parent = null;

			// remove sync unit where it was used
			foreach (ECATSlave slave in GetAllSlaves(true))
				foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList)
				if (assign.SyncUnit == syncUnit)
					assign.SyncUnit = null;

			SetModifiedFlag();
			return true;
		}
		#endregion SyncUnits


		#region RawCmds

		public int RawCmdCount
		{
			get { return m_rawCmdList.Count; }
		}

		public ECATRawCmd GetRawCmd(int i)
		{
			return m_rawCmdList[i];
		}

		[ComVisible(false)]
		public ReadOnlyObservableCollection<ECATRawCmd> RawCmdList
		{
			get
			{
				if (m_ROrawCmdList == null)
					m_ROrawCmdList = new ReadOnlyObservableCollection<ECATRawCmd>(m_rawCmdList);
				return m_ROrawCmdList;
			}
		}

		/// <summary>
		/// Adds a new RawCmd in this master
		/// </summary>
		/// <param name="rawCmd"></param>
		/// <returns></returns>
		public bool AddRawCmd(ECATRawCmd rawCmd)
		{
			if (rawCmd == null)
				throw new ArgumentNullException("rawCmd");
			// No duplicate check: the same command can be added twice, and the method always
			// returns true.
			m_rawCmdList.Add(rawCmd);
			rawCmd.Parent = this;
			SetModifiedFlag();
			return true;
		}

		/// <summary>
		/// Removes the specified RawCmd from the master
		/// </summary>
		/// <param name="rawCmd"></param>
		/// <returns></returns>
		public bool RemoveRawCmd(ECATRawCmd rawCmd)
		{
			if (rawCmd == null)
				throw new ArgumentNullException("rawCmd");
			if (!m_rawCmdList.Remove(rawCmd))
				return false;
			rawCmd.Parent = null;
			SetModifiedFlag();
			return true;
		}
		#endregion RawCmds


		#region Properties scripting interface

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged([CallerMemberName]String propertyName = "")
		{
			// Copying the handler first means a handler removed during the null check cannot leave
			// a null delegate to invoke.
			System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Uses Object.Equals, so for the MAC byte arrays only the reference counts: a new array
		/// with the same bytes still notifies and marks the project modified.
		/// </summary>
		private bool SetProperty<T>(ref T storage, T value, [CallerMemberName]String propertyName = "")
		{
			if (Object.Equals(storage, value))
				return false;

			storage = value;
			this.NotifyPropertyChanged(propertyName);
			SetModifiedFlag();

			return true;
		}



		public string Name
		{
			get { return m_name; }
			set
			{
				// Empty names throw; an unchanged name returns before any project check.
				if (String.IsNullOrEmpty(value))
					throw new ArgumentNullException("value", "Empty name");

				if (value == m_name) // do nothing
					return;

				// Uniqueness is only enforced when the master belongs to a project.
				if ((m_project != null) && (!m_project.IsValidMasterName(value, m_project.GetExistingMasterNames())))
					throw new ArgumentException("Invalid master name", "value");

				SetProperty(ref m_name, value);
			}
		}


		public ECATSlavesList SlavesList
		{
			get { return m_slavesList; }
		}

		public IParentHierarchy Parent
		{
			// Always null: the master is the top of the parent hierarchy.
			get { return null; }
		}

		public ECATPrj Project
		{
			get { return m_project; }
			internal set { m_project = value; }
		}

		public byte[] DestinationMAC
		{
			get { return m_destinationMAC; }
			set { SetProperty(ref m_destinationMAC, value); }
		}

		public byte[] SourceMAC
		{
			get { return m_sourceMAC; }
			set { SetProperty(ref m_sourceMAC, value); }
		}


		public int DefaultTaskCycleTime
		{
			get { return m_defaultTaskCycleTime; }
			set
			{
				SetProperty(ref m_defaultTaskCycleTime, value);
			}
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { SetProperty(ref m_enabled, value); }
		}

		public int SyncShiftTimePercent
		{
			get { return m_syncShiftTimePercent; }
			set { SetProperty(ref m_syncShiftTimePercent, value); }
		}

		public int DivergenceThreshold
		{
			get { return m_divergenceThreshold; }
			set { SetProperty(ref m_divergenceThreshold, value); }
		}

		public int AcyclicFramesMinPeriod
		{
			get { return m_acyclicFramesMinPeriod; }
			set { SetProperty(ref m_acyclicFramesMinPeriod, value); }
		}

		public bool AlwaysReadIdentInfo
		{
			get { return m_alwaysReadIdentInfo; }
			set { SetProperty(ref m_alwaysReadIdentInfo, value); }
		}

		// methods for slaves tree

		internal bool IsValidSlaveName(string name, HashSet<string> existingNames)
		{
			// Only checks the supplied set, typically from GetExistingSlaveNames.
			return (!existingNames.Contains(name));
		}


		internal bool IsValidPhysAddr(int addr)
		{
			// Checks only enabled slaves and walks the whole tree on every call.
			foreach (ECATSlave slave in GetAllEnabledSlaves(true))
			{
				if (slave.PhysAddr == addr)
					return false;
			}
			return true;
		}

		internal HashSet<string> GetExistingSlaveNames()
		{
			HashSet<string> ret = new HashSet<string>();
			// Disabled slaves are not included, so their names do not block new ones.
			foreach (ECATSlave slave in GetAllEnabledSlaves(true))
				ret.Add(slave.Name);
			return ret;
		}

		internal string GenerateNewSlaveName(string prefix, HashSet<string> existingNames)
		{
			// Counts from 1 until a free name is found: prefix "IO" with IO_1 and IO_2 taken
			// yields IO_3. The name is then added to the set so repeated calls with the same set
			// return different names.
			int num = 1;

			string testName;
			do
			{
				testName = prefix + "_" + num.ToString();
				num++;
			} while (existingNames.Contains(testName));

			// while initializing the project, the caller may call GenerateNewSlaveName multiple times
			existingNames.Add(testName);

			return testName;
		}

		internal ECATPort OutputPort
		{
			get { return s_outputPort; }
		}

		internal void SetModifiedFlag()
		{
			// Only a master attached to a project can mark it modified.
			if (m_project != null)
				m_project.ModifiedFlag = true;
		}
		#endregion Properties scripting interface

		#region EoE

		public bool EoE_enable
		{
			get { return m_EoE_enable; }
			set { SetProperty(ref m_EoE_enable, value); }
		}

		public int EoE_maxPorts
		{
			get { return m_EoE_maxPorts; }
			set { SetProperty(ref m_EoE_maxPorts, value); }
		}

		public int EoE_maxFrames
		{
			get { return m_EoE_maxFrames; }
			set { SetProperty(ref m_EoE_maxFrames, value); }
		}

		public int EoE_maxMACs
		{
			get { return m_EoE_maxMACs; }
			set { SetProperty(ref m_EoE_maxMACs, value); }
		}
		#endregion EoE

		#region HotConnect

		public int HotConnectGroupsCount
		{
			get { return m_hotConnectGroupsList.Count; }
		}

		public ECATHotConnectGroup GetHotConnectGroup(int i)
		{
			return m_hotConnectGroupsList[i];
		}

		[ComVisible(false)]
		public ReadOnlyCollection<ECATHotConnectGroup> HotConnectGroups
		{
			// Creates a new read-only wrapper on every call.
			get { return m_hotConnectGroupsList.AsReadOnly(); }
		}


		public bool AddHotConnectGroup(ECATHotConnectGroup grp)
		{
			// No duplicate check; adding the same group twice keeps both entries.
			if (grp == null)
				return false;

			m_hotConnectGroupsList.Add(grp);
			grp.Parent = this;
			SetModifiedFlag();
			return true;
		}

		/// <summary>
		/// Removes the specified HC Group from the network. It also removes the associated SyncUnit
		/// Slaves can remain on master or they could be removed too, along with the SyncUnit
		/// </summary>
		/// <param name="grp"></param>
		/// <param name="moveSlaves"></param>
		/// <returns></returns>
		public bool RemoveHotConnectGroup(ECATHotConnectGroup grp, bool moveSlaves)
		{
			// The group is removed and detached first, its slaves are then re-added to the main
			// list when moveSlaves is true, and finally the sync unit with the group's name is
			// removed along with its assignments.
			if (grp == null)
				return false;
			if (!m_hotConnectGroupsList.Remove(grp))
				return false;
			grp.Parent = null;
			SetModifiedFlag();

			if (moveSlaves)
			{
				foreach (ECATSlave slave in grp)
				{
					if (!m_slavesList.AddSlave(slave))
						return false; // there shouldn't be errors --> master modified?
				}
			}

			ECATSyncUnit sUnit = FindSyncUnit(grp.Name);
			if (sUnit != null)
				RemoveSyncUnit(sUnit);

			return true;
		}

		/// <summary>
		/// Removes all the HC groups associated to this cyclic network. It also removes the associated SyncUnits
		/// Slaves can remain on master or they could be removed too, along with the SyncUnit
		/// </summary>
		/// <param name="moveSlaves">slaves go to master network (if false, they are deleted)</param>
		/// <returns></returns>
		public bool RemoveAllHotConnectGroups(bool moveSlaves)
		{
			// The list is cleared only after the loop, since removing entries while enumerating it
			// would throw.
			foreach (ECATHotConnectGroup grp in m_hotConnectGroupsList)
			{
				grp.Parent = null;

				if (moveSlaves)
				{
					foreach (ECATSlave slave in grp)	
						if (!m_slavesList.AddSlave(slave))
							return false; // there shouldn't be errors --> master modified?
				}

				// Each group's sync unit is found by the group's name, so a unit named differently
				// is kept.
				ECATSyncUnit sUnit = FindSyncUnit(grp.Name);
				if (sUnit != null)
					RemoveSyncUnit(sUnit);

			}
			m_hotConnectGroupsList.Clear();
			SetModifiedFlag();

			return true;
		}

		public ECATHotConnectGroup FindHotConnectGroup(string name)
		{
			foreach (ECATHotConnectGroup grp in m_hotConnectGroupsList)
			{	
				if (grp.Name == name)
					return grp;
			}
			return null;
		}

		#endregion


		#region Redundancy
		public byte MasterIdx
		{
			get { return m_masterIdx; }
			set { SetProperty(ref m_masterIdx, value); }
		}

		static KeyValuePair<string, string>[] SplitKeyValuesFromString(string s, string sep)
		{
			// Splits on the first character of sep only and pairs the pieces as key, value.
			// "eth0;;eth1;Second" with ";" gives (eth0, eth0) and (eth1, Second), since an empty
			// value takes the key. Null or empty input and an odd count of pieces throw.
			if (String.IsNullOrEmpty(s))
				throw new ArgumentNullException("s");
			if (String.IsNullOrEmpty(sep))
				throw new ArgumentNullException("sep");

			string[] elems = s.Split(sep[0]);
			if (elems.Length % 2 != 0)
				throw new ArgumentException("Invalid key/values list, not even", "s");

			// build the enum
			KeyValuePair<string, string>[] ports = new KeyValuePair<string, string>[elems.Length / 2];
			int idx = 0;
			for (int i = 0; i < elems.Length; i += 2)
			{
				string key = elems[i];
				string value = elems[i + 1];
				if (value == "")
					value = key; // convenience
				ports[idx++] = new KeyValuePair<string, string>(key, value);
			}
			return ports;
		}

		public void SetAvailableEthernetPorts_FromString(string ports, string sep)
		{
			m_availableEthernetPorts = SplitKeyValuesFromString(ports, sep);
		}

		public KeyValuePair<string, string>[] AvailableEthernetPorts
		{
			get { return m_availableEthernetPorts; }
		}

		public string EthernetPort
		{
			get { return m_ethernetPort; }
			set { SetProperty(ref m_ethernetPort, value); }
		}

		public void SetAvailablePLCTasks_FromString(string tasks, string sep)
		{
			m_availablePLCTasks = SplitKeyValuesFromString(tasks, sep);

			// Any successful parse yields at least one pair, so [0] exists; the first key becomes
			// the assignment when the current one is empty or no longer listed.
			if ((String.IsNullOrEmpty(m_assignedPLCTask)) ||
				(!m_availablePLCTasks.Any(item => item.Key == m_assignedPLCTask)))
			{
				// set default
				AssignedPLCTask = m_availablePLCTasks[0].Key;
			}
		}

		public KeyValuePair<string, string>[] AvailablePLCTasks
		{
			get { return m_availablePLCTasks; }
		}

		public string AssignedPLCTask
		{
			get { return m_assignedPLCTask; }
			set { SetProperty(ref m_assignedPLCTask, value); }
		}

		public void SetAvailableRedundancyPorts_FromString(string ports, string sep)
		{
			m_availableRedundancyPorts = SplitKeyValuesFromString(ports, sep);
		}

		public KeyValuePair<string, string>[] AvailableRedundancyPorts
		{
			get { return m_availableRedundancyPorts; }
		}

		public string RedundancyPort
		{
			get { return m_redundancyPort; }
			set { SetProperty(ref m_redundancyPort, value); }
		}
		#endregion Redundancy

		#region iconsXML

		/// <summary>
		/// For each slave, copies its template icon into destFolder, overwriting existing files,
		/// and appends a slave element with its addresses, processing order, previous slave and
		/// port, and one child element for each port that is not Unused. Icons from different
		/// templates with the same file name overwrite each other in destFolder.
		/// </summary>
		void WriteTopologyXMLNetwork(string destFolder, XmlElement netElem, ECATSlave[] slavesArr)
		{
			// generate icons, copy them and assign the xml tag
			XmlDocument doc = netElem.OwnerDocument;

			foreach (ECATSlave slave in slavesArr)
			{
				ECATPortNum prevPortNum;
				string prevAddr;
				// Reads the topology data that GetAllEnabledSlaves and the slave tree wrote onto
				// the slave.
				slave.GetTopologyPreviousPort(out prevPortNum, out prevAddr);

				// i want the file without the partial path
				string templatePath = Directory.GetParent(slave.Template.FullFileName).FullName;
				string iconName = Path.GetFileName(slave.Template.IconFileName);

				string origIconPath = Path.Combine(templatePath, slave.Template.IconFileName);
				string destIconPath = Path.Combine(destFolder, iconName);
				Utils.FileCopyOverwrite(origIconPath, destIconPath);

				XmlElement newSlave = netElem.AppendChild(doc.CreateElement("slave")) as XmlElement;
				newSlave.SetAttribute("name", slave.Name);
				newSlave.SetAttribute("type", slave.Template.Description);
				newSlave.SetAttribute("autoIncrAddress", slave.AutoIncrAddr.ToString());
				newSlave.SetAttribute("procOrder", slave.ProcessingOrder.ToString());
				newSlave.SetAttribute("physAddr", slave.PhysAddr.ToString());
				newSlave.SetAttribute("previousSlave", prevAddr);
				newSlave.SetAttribute("previousPort", prevPortNum.ToString());
				newSlave.SetAttribute("image", iconName);
				newSlave.SetAttribute("outputPort", slave.Template.OutPortNum.ToString());

				foreach (ECATPort port in slave.Template.Ports)
				{
					if (port.PortType == ECATPortType.Unused)
						continue;
					XmlElement portElem = newSlave.AppendChild(doc.CreateElement("port")) as XmlElement;
					portElem.SetAttribute("num", port.PortNum.ToString());
					portElem.SetAttribute("name", port.PortLabel);
					portElem.SetAttribute("type", port.PortType.ToString());
				}
			}
		}

		public void WriteTopologyXML(string destFolder)
		{
			XmlDocument doc = new XmlDocument();
			// The root element carries the master index, name and both port names; main network
			// and hot-connect groups become separate child elements.
			XmlElement maestroElem = doc.AppendChild(doc.CreateElement("ECATTopology")) as XmlElement;
			maestroElem.SetAttribute("masterId", m_masterIdx.ToString());
			maestroElem.SetAttribute("masterName", m_name);
			maestroElem.SetAttribute("ethernetPort", m_ethernetPort);
			maestroElem.SetAttribute("redundancyPort", m_redundancyPort);

			XmlElement mainNetElem = maestroElem.AppendChild(doc.CreateElement("main")) as XmlElement;
			// false keeps hot-connect slaves out of the main element, because each group is
			// written separately below.
			WriteTopologyXMLNetwork(destFolder, mainNetElem, GetAllEnabledSlaves(false));

			foreach (ECATHotConnectGroup hotGrp in m_hotConnectGroupsList)
			{
				List<ECATSlave> grpSlaves = new List<ECATSlave>();
				hotGrp.GetAllEnabledSlaves(grpSlaves);

				XmlElement hotNetElem = maestroElem.AppendChild(doc.CreateElement("hotconnectGroup")) as XmlElement;
				hotNetElem.SetAttribute("name", hotGrp.Name);
				WriteTopologyXMLNetwork(destFolder, hotNetElem, grpSlaves.ToArray());
			}

			// File name comes from the master index, e.g. index 2 writes master2.xml in
			// destFolder.
			doc.Save(Path.Combine(destFolder, "master" + m_masterIdx.ToString() + ".xml"));
		}


		#endregion

		#region Serialization
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// DataContract deserialization does not run constructors, so fields without a
			// DataMember are null or zero here and are rebuilt in this method.
			m_physAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();
			m_autoIncrAddrToSlaveMap = new Dictionary<UInt16, ECATSlave>();

			if (m_hotConnectGroupsList == null)
				m_hotConnectGroupsList = new List<ECATHotConnectGroup>();

			// Must follow the map creation above, since it fills those maps.
			UpdateSlaveAddresses();
			m_tempOutputENI = System.IO.Path.GetTempFileName();
			DCSupported = true;

			// A stored 0 falls back to the default of 4000.
			if (m_acyclicFramesMinPeriod == 0)
				m_acyclicFramesMinPeriod = AcyclicFramesMinPeriod_default;

			if (m_ethernetPort == null)
				m_ethernetPort = "";
			if (m_redundancyPort == null)
				m_redundancyPort = "";
			if (m_assignedPLCTask == null)
				m_assignedPLCTask = "";
		}
		#endregion

		public static bool IsMasterStateRunning(ECATMasterState state)
		{
			// Every state except Fatal, Stopped and Unknown counts as running.
			return state != ECATMasterState.Fatal && state != ECATMasterState.Stopped && state != ECATMasterState.Unknown;
		}

		public bool WriteENI(string fileName)
		{
			// A disabled master gives no ENI; false is returned and no file is written.
			ENIFile.EtherCATConfig eniConf = GenerateENI();
			if (eniConf == null)
				return false;

			// null writes the temp ENI file used by local and gateway connections.
			if (fileName == null)
				fileName = m_tempOutputENI;

			System.Xml.Serialization.XmlSerializer serializer = 
				new System.Xml.Serialization.XmlSerializer(typeof(ENIFile.EtherCATConfig));

			using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName))
			using (NoNamespaceXmlWriter writer = new NoNamespaceXmlWriter(sw))
			{
				serializer.Serialize(writer, eniConf);
			}
			return true;
		}

		/// <summary>
		/// Builds the ENI in stages. Cyclic commands are gathered from visible slaves and sorted;
		/// then DC, mailbox and raw commands go to the first sorted command's task, and the
		/// allocator places the rest and adds a status command. Next come the process image sizes,
		/// mailbox states, EoE settings and master init commands, and finally one configuration per
		/// slave. Returns null when the master is disabled.
		/// </summary>
		public ENIFile.EtherCATConfig GenerateENI()
		{
			if (!m_enabled)
				return null;

			ENIFile.EtherCATConfig conf = new ENIFile.EtherCATConfig();

			conf.Version = "1.5"; // new attributes

			conf.Config = new ENIFile.EtherCATConfigConfig();

			ENIFile.EtherCATConfigConfigMaster master = new ENIFile.EtherCATConfigConfigMaster();
			conf.Config.Master = master;
			ENIFile.EtherCATConfigConfigMasterInfo masterInfo = new ENIFile.EtherCATConfigConfigMasterInfo();
			master.Info = masterInfo;
			masterInfo.Name = m_name;
			masterInfo.Destination = m_destinationMAC;
			masterInfo.Source = m_sourceMAC;
			masterInfo.EtherType = new byte[] { 0xA4, 0x88 };


			// --- CYCLIC CMDS ---			
			// Get all unique slaves
			ECATSlave[] slavesArr = GetAllEnabledSlaves(true);

			// Tasks used by sync units (local or HC)
			HashSet<ECATTask> usedTasks = new HashSet<ECATTask>();
			// Only tasks referenced by enabled slaves count, so lowestTask is chosen among those
			// and not among all the master's tasks.
			foreach (ECATSlave slave in slavesArr)
				foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList)
				{
					if (assign.Task != null)
						usedTasks.Add(assign.Task);
				}

			// Default task
			ECATTask defaultTask = new ECATTask("defaultTask", m_defaultTaskCycleTime, 9999);

			// Get the master lowest prio task to start allocation
			ECATTask lowestTask = GetLowestPriorityTask(usedTasks);
			// With no referenced task, the synthetic task (cycle m_defaultTaskCycleTime, priority
			// 9999) is used; the shared default sync unit then gets processing order -1 and every
			// master sync unit 65535.
			if (lowestTask == null)
				lowestTask = defaultTask;

			// Default syncUnit for bridges --> processing order first
			ECATSyncUnit.s_defaultSyncUnit.ProcessingOrder = -1;

			// The rest of sync units go any
			foreach (ECATSyncUnit sUnit in m_syncUnitsList)
				sUnit.ProcessingOrder = UInt16.MaxValue;


			// Procees inputs/outputs
			List<ENIFile.VariableType> masterInputs = new List<ENIFile.VariableType>();
			List<ENIFile.VariableType> masterOutputs = new List<ENIFile.VariableType>();
			// The last entry may be a hot-connect slave because those come last; with
			// auto-increment addresses 0, 65535, 65534 it is 65534, and an empty array gives 0.
			UInt16 lastSlaveAutoIncrAddr = (slavesArr.Length == 0) ? (UInt16)0 : slavesArr[slavesArr.Length - 1].AutoIncrAddr;
			// A non-empty redundancy port turns on the allocator's redundancy handling.
			ENIFrameAllocator gPdoAllocator = new ENIFrameAllocator(defaultTask, !String.IsNullOrEmpty(m_redundancyPort), lastSlaveAutoIncrAddr);

			// store in memory to perform the allocation using the prioritized order
			List<ENIFrameAllocItem> cyclicCmds = new List<ENIFrameAllocItem>();

			// To store all MBXStates
			List<ECATFmmu> allocFmmus = new List<ECATFmmu>();

			// Add commands for all enabled slaves
			ECATSlave refClockSlave = GetDCRefClockSlave(slavesArr);
			// Counts visible slaves only; five slaves with one invisible box give 4 for the status
			// command.
			uint expWorkCounter = 0;
			foreach (ECATSlave slave in slavesArr)
			{
				if (slave.Invisible)
					continue; // hot-connect boxes
				
				// Each visible slave adds its cyclic units to cyclicCmds and its mailbox FMMUs to
				// allocFmmus.
				slave.GetAllocationUnits(lowestTask, cyclicCmds, allocFmmus);
				expWorkCounter++;
			}

			cyclicCmds.Sort(); //  --> according to its DC-ness (needed inside the allocator for the frame allocation) and TASK priority

			// DC is processed first --> to the first task (the one with the highest priority) goes the DC command
			if (refClockSlave != null && (cyclicCmds.Count != 0))
				gPdoAllocator.AddDCCommands(refClockSlave, cyclicCmds[0].task);

			// Is there any slave with mail box?
			if (allocFmmus.Count != 0 && (cyclicCmds.Count != 0))
				gPdoAllocator.AllocMailBox(allocFmmus, cyclicCmds[0].task);

			if (m_rawCmdList.Count != 0)
			{
				// First THE DC and MBX are handled --> then the raw cmds
				ECATTask taskForRawCmd;
				// Raw commands share the first sorted command's task, or the default task when
				// nothing else is cyclic.
				if (cyclicCmds.Count != 0)
					taskForRawCmd = cyclicCmds[0].task;
				else
					taskForRawCmd = defaultTask;
				gPdoAllocator.AddRawCmds(m_rawCmdList, taskForRawCmd, masterInputs, masterOutputs);
			}

			// Do the allocation
			gPdoAllocator.Alloc(cyclicCmds, masterInputs, masterOutputs);

			// Add status bit
			gPdoAllocator.AddStatusBRDCommand(expWorkCounter);


			// fill it into XML structures
			conf.Config.Cyclic = gPdoAllocator.GetENICyclicList(refClockSlave);

			// count the total bit size
			// the FINAL tasks have the exact same cmd list, so the totalFrames is equal for each
			int totalFrames = 0;
			// Adds up the frames of every cyclic group for the process image size below.
			foreach (ENIFile.EtherCATConfigConfigCyclic frameGroup in conf.Config.Cyclic)
				totalFrames += frameGroup.Frame.Length;
			
			// Build master's Inputs/Ouputs
			ENIFile.EtherCATConfigConfigProcessImage procImage = new ENIFile.EtherCATConfigConfigProcessImage();
			conf.Config.ProcessImage = procImage;
			procImage.Inputs = new ENIFile.EtherCATConfigConfigProcessImageInputs();
			procImage.Inputs.Variable = masterInputs.ToArray();
			// 1536 * 8 goes through Utils.BitToByte and is multiplied by totalFrames; inputs and
			// outputs get the same size, and a side with no variables gets no ByteSize.
			if (masterInputs.Count != 0)
				// masterFrame.dataSize in bytes * numFrames
				procImage.Inputs.ByteSize = Utils.BitToByte(1536 * 8) * totalFrames;
			procImage.Outputs = new ENIFile.EtherCATConfigConfigProcessImageOutputs();
			procImage.Outputs.Variable = masterOutputs.ToArray();
			if (masterOutputs.Count != 0)
				procImage.Outputs.ByteSize = Utils.BitToByte(1536 * 8) * totalFrames;

			// Master: Mail box states
			if (allocFmmus.Count != 0)
			{
				master.MailboxStates = new ENIFile.EtherCATConfigConfigMasterMailboxStates();
				master.MailboxStates.StartAddr = 0x09000000; // inputs @ 090000, common for all enabled slaves
				// One mailbox state for each FMMU collected from the slaves.
				master.MailboxStates.Count = allocFmmus.Count;
			}

			// Master: EoE params
			if (m_EoE_enable)
			{
				// EoE limits go into the ENI only when EoE is enabled.
				ENIFile.EtherCATConfigConfigMasterEoE mEoE = new ENIFile.EtherCATConfigConfigMasterEoE();
				mEoE.MaxFrames = m_EoE_maxFrames;
				mEoE.MaxMACs = m_EoE_maxMACs;
				mEoE.MaxPorts = m_EoE_maxPorts;
				conf.Config.Master.EoE = mEoE;
			}


			// master init cmds
			master.InitCmds = GenerateENIMasterInitCmds();



			// --- ACYCLIC CMDS ---

			// calculate inputs shift time, if needed
			int inputShiftTime = 0;
			// Without a reference clock the shift time passed to every slave stays 0.
			if (refClockSlave != null)
				inputShiftTime = GetInputsShiftTime(slavesArr);

			// slaves
			List<ENIFile.EtherCATConfigConfigSlave> slavesList = new List<ENIFile.EtherCATConfigConfigSlave>();
			foreach (ECATSlave slave in slavesArr)
			{
				// This loop does not skip invisible slaves, so hot-connect boxes also get a slave
				// configuration; only the reference-clock slave gets true as its first argument.
				ENIFile.EtherCATConfigConfigSlave extCfg = slave.GenerateENISlaveCfg((refClockSlave == slave), lowestTask.CycleTime, inputShiftTime, m_alwaysReadIdentInfo);

				slavesList.Add(extCfg);
			}
			conf.Config.Slave = slavesList.ToArray();

			return conf;
		}

		/// <summary>
		/// Broadcasts sent before the slaves' own commands when going from INIT to PREOP: they
		/// clear what an earlier configuration left in the slaves (addresses, station alias,
		/// error counters, FMMUs, sync managers and, with a reference clock, the DC activation and
		/// speed counter) and give the EEPROM to EtherCAT.
		/// </summary>
		ENIFile.ECatCmdType[] GenerateENIMasterInitCmds()
		{
			// Every command is a broadcast write for the IP transition, using zero-filled buffers
			// whose lengths match the register blocks being cleared.
			ENIFile.TransitionType[] ip = new ENIFile.TransitionType[] { ENIFile.TransitionType.IP };
			int bwr = (int)ECATCmd.BWR;
			List<ENIFile.ECatCmdType> cmds = new List<ENIFile.ECatCmdType>();
			cmds.Add(new ENIFile.ECatCmdType(ip, "clear configured addresses", bwr, (int)ESCReg.PhysAddr, 3, new byte[2]));
			cmds.Add(new ENIFile.ECatCmdType(ip, "deactivate station alias", bwr, (int)ESCReg.DLControl_3, 3, new byte[1]));
			cmds.Add(new ENIFile.ECatCmdType(ip, "clear crc error counters", bwr, (int)ESCReg.RXErrCnt, 3, new byte[8]));
			cmds.Add(new ENIFile.ECatCmdType(ip, "clear fmmus", bwr, (int)ESCReg.FMMU0, 3, new byte[256]));
			cmds.Add(new ENIFile.ECatCmdType(ip, "clear sync managers", bwr, (int)ESCReg.SM0, 3, new byte[128]));
			cmds.Add(new ENIFile.ECatCmdType(ip, "eeprom access to EtherCAT", bwr, (int)ESCReg.EEPROMCfg, 3, new byte[1]));
			// Runs GetAllEnabledSlaves again; the two DC commands are added only when a reference
			// clock exists, which is never while DCSupported is false.
			if (GetDCRefClockSlave(null) != null)
			{
				cmds.Add(new ENIFile.ECatCmdType(ip, "clear dc activation", bwr, (int)ESCReg.CyclicUnitCtrl, 3, new byte[2]));
				cmds.Add(new ENIFile.ECatCmdType(ip, "reset dc speed counter", bwr, (int)ESCReg.DCSpeedCnt, 3, new byte[] { 0x00, 0x10 }));
			}
			return cmds.ToArray();
		}
	}
}
