/*
 * Defines the numeric codes exchanged with the native library and COM clients, plus register
 * offsets, EEPROM positions and ESI text constants. Explicit values matter because they cross the
 * interop boundary unchanged, and several enums set byte or int as their underlying type to match.
 * Description attributes attach display text. ECATOnlineMode names its type converter by a string,
 * which is resolved only when the converter is looked up.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ECATCfg
{
    /// <summary>
    /// Byte-sized to match the native return. Members without a value count up from the one before:
    /// Ok through OkLocalProtocolsNotEnabled run from 0 to 12, MasterError_GenericError restarts at
    /// 21 and climbs to 29, and MasterError_ResServiceError restarts at 40, ending with
    /// MasterError_ObjectNotFound at 49. Members 8, 11 and 12 carry an Ok prefix yet are non-zero,
    /// so a test against Ok alone rejects them.
    /// </summary>
    [ComVisibleAttribute(true)]
    public enum ECATOnlineResult : byte
    {
		[Description("Ok")] Ok = 0,
		[Description("Function not implemented")] NotImplemented,
		[Description("Invalid argument supplied")] InvalidArgument,
		[Description("Master not connect; you must call OnlineConnect")] NotConnected,
		[Description("Connection failed")] ConnectionErr,
		[Description("Invalid buffer supplied")] InvalidBuffer,
		[Description("Communication error")] CommError,
		[Description("Server version is not compatible with client (different major)")] ServerNotCompatible,
		[Description("Server version is compatible but some commands maybe not supported (client too new)")] OkServerNotFullSupport,
		[Description("Error loading WinPcap library)")] WinPcapLoadErr,
		[Description("Invalid communication configuration")] InvalidCommConf,
		[Description("Failed to automatically disable network protocols on local adapter. Online mode may not work properly")] OkLocalProtocolsNotDisabled,
		[Description("Failed to automatically enable network protocols on local adapter. Networking may not work properly.\n\nPlease enable and then disable online mode again")] OkLocalProtocolsNotEnabled,

		[Description("Generic Master error")] MasterError_GenericError=21,
		[Description("Param not valid")] MasterError_InvalidParam,
		[Description("Socket communication error")] MasterError_SocketError,
		[Description("Send frame error")] MasterError_SendError,
		[Description("Receive frame error")] MasterError_RecvError,
		[Description("Select timed out")] MasterError_SelectTimeout,
		[Description("Select generic error")] MasterError_SelectError,
		[Description("Wrong working counter")] MasterError_ResWrongWkc,
		[Description("Master not initialized")] MasterError_NotInitialized,
		[Description("Service Error")] MasterError_ResServiceError = 40,
		[Description("SDO Protocol Error")] MasterError_ProtocolSdoError,
		[Description("SDO Protocol Error in size")] MasterError_ProtocolSdoErrorSize,
		[Description("SDO segmentation not supported")] MasterError_ResSdoSegmentsNotSupported,
		[Description("Wrong SDO response")] MasterError_ResSdoWrongResponse,
		[Description("Unable to read active slave count")] MasterError_ActiveSlaveCountError,
		[Description("One input port is not connected")] MasterError_ResInputPortNotConnected,
		[Description("Topology scan failed")] MasterError_ResTopologyError,
		[Description("Slave not found")] MasterError_SlaveNotFound,
		[Description("Object not found")] MasterError_ObjectNotFound
	}

    /// <summary>
    /// Unknown is 0 though it is declared near the end, so declaration order is not value order.
    /// </summary>
    [ComVisibleAttribute(true)]
	public enum ECATNetworkState : byte
	{
		OK = 1,
		Starting = 2,
		Error = 3,
		CfgError = 4,
		Unknown = 0,
		Starting2 = 5
	}

    [ComVisibleAttribute(true)]
	[TypeConverter("ECATCfg.EnumDescriptionTypeConverter")]
	public enum ECATOnlineMode : int
	{
		[Description("Local")] ecatOnlineLocal = 0,
		[Description("Gateway")] ecatOnlineGateway = 1,
		[Description("Remote")] ecatOnlineRemote = 2
	}

    [ComVisibleAttribute(true)]
	public enum ECATPdoWriteMode : byte
	{
		ecatPdo_WriteOnce = 0,
		ecatPdo_EnableForce,
		ecatPdo_DisableForce,
	}

    /// <summary>
    /// Failures are negative and successes are zero or above, so a sign check separates them.
    /// </summary>
    [ComVisibleAttribute(true)]
	public enum ECATScanNetworkResult : int
	{
		unknownSlave = -3,
		badTopology = -2,
		error = -1,
		OK = 0,
		OKNetworkMatching = 1
	}

    [ComVisibleAttribute(true)]
	public enum ECATPDODirection : int
	{
		Tx = 0,
		Rx = 1
	}

    /// <summary>
    /// A to D take the values 0 to 3, and Invalid is -1, outside that range.
    /// </summary>
    [ComVisibleAttribute(true)]
	public enum ECATPortNum : int
	{
		Invalid = -1,
		A = 0,
		B = 1,
		C = 2,
		D = 3
	}

    [ComVisibleAttribute(true)]
	public enum ECATPortType : int
	{
		Y_Ethernet = 89,
		H_HotConnect = 72,
		K_EBus = 75,
		Unused = 32
	}

    /// <summary>
    /// Byte values, with Unknown at 0 and Fatal at 6, above Op.
    /// </summary>
    [ComVisibleAttribute(true)]
	public enum ECATSlaveState : byte
	{
		Init = 1,
		PreOp = 2,
		Boot = 3,
		SafeOp = 4,
		Op = 5,
		Unknown = 0,
		Fatal = 6
	}

	/// <summary>
	/// Register addresses written in decimal. EEPROMConfigDataStart and PDIControl both equal 320,
	/// so formatting 320 yields only one of the two names.
	/// </summary>
	public enum ESCReg : int
	{
		PhysAddr = 16,
		ConfiguredStationAlias = 18,
		DLControl = 256,
		DLStatus = 272,
		/// <summary>
		/// DLControl_3 equals DLControl + 3.
		/// </summary>
		DLControl_3 = 259,
		ALControl = 288,
		ALStatus = 304,
		ALStatusCode = 308,
		EEPROMConfigDataStart = 320,
		PDIControl = 320,
		ESCCfg = 321,
		PDIInfo = 322,
		ECATEventMask = 512,
		RXErrCnt = 768,
		ForwardedRXErrCnt = 776,
		ECATProcUnitErrCnt = 780,
		LostLinkCnt = 784,
		WatchdogDivider = 1024,
		WatchdogPDI = 1040,
		WatchdogSM = 1056,
		EEPROMCfg = 1280,
		EEPROMPDIAccessState = 1281,
		EEPROMCtrlStat = 1282,
		EEPROMAddress = 1284,
		EEPROMData = 1288,
		/// <summary>
		/// FMMU entries step by 16, so FMMUn = 1536 + 16n; for example, FMMU3 = 1536 + 48 = 1584.
		/// </summary>
		FMMU0 = 1536,
		FMMU1 = 1552,
		FMMU2 = 1568,
		FMMU3 = 1584,
		FMMU4 = 1600,
		FMMU5 = 1616,
		FMMU6 = 1632,
		FMMU7 = 1648,
		FMMU8 = 1664,
		FMMU9 = 1680,
		FMMU10 = 1696,
		FMMU11 = 1712,
		FMMU12 = 1728,
		FMMU13 = 1744,
		FMMU14 = 1760,
		FMMU15 = 1776,
		/// <summary>
		/// SM entries step by 8, so SM3 = 2048 + 24 = 2072.
		/// </summary>
		SM0 = 2048,
		SM1 = 2056,
		SM2 = 2064,
		SM3 = 2072,
		SM4 = 2080,
		SM5 = 2088,
		SM6 = 2096,
		SM7 = 2104,
		SM8 = 2112,
		SM9 = 2120,
		SM10 = 2128,
		SM11 = 2136,
		SM12 = 2144,
		SM13 = 2152,
		SM14 = 2160,
		SM15 = 2168,
		ReceiveTimePort0 = 2304,
		DCSysTime = 2320,
		DCSysTimeDiff = 2348,
		DCSpeedCnt = 2352,
		DCSysTimeDiffFilter = 2356,
		DCSpeedCntFilter = 2357,
		Sync0CycleTime = 2464,
		Sync1CycleTime = 2468,
		Latch0Ctrl = 2472,
		Latch1Ctrl = 2473,
		CyclicUnitCtrl = 2432,
		SYNCActivation = 2433,
		StartTimeCyclic = 2448
	}

    [ComVisibleAttribute(true)]
	public enum ECATSlavesListResult : int
	{
		[Description("Operation succeeded")] OK,
		[Description("Incompatible port type")] IncompatiblePortType,
		[Description("Can not append another slave")] CanNotAppend,
		[Description("Slave is already present in the list")] AlreadyPresent,
		[Description("Invalid slave name")] InvalidName,
		[Description("Invalid slave physical address")] InvalidPhysAddr,
		[Description("Slave is not present in the list")] NotPresent
	}

    [ComVisibleAttribute(true)]
	public enum ECATSyncManBufType : int
	{
		Buffer3=0,
		Buffer1=1
	}
	
	[ComVisibleAttribute(true)]
	public enum ECATSyncManDirection : int
	{
		Read=0, 
		Write=1
	}
	
	[ComVisibleAttribute(true)]
	public enum ECATSyncManType : int
	{
		Inputs = 0,
		Outputs = 1,
		MBoxIn = 2,
		MBoxOut = 3
	}

    /// <summary>
    /// RevisionNo and RevisionNo_LW share the value 12, with RevisionNo_HW at 13.
    /// </summary>
    public enum EEPROMRegs : int
	{
		VendorId = 8,
		ProductCode = 10,
		RevisionNo = 12,
		RevisionNo_LW = 12,
		RevisionNo_HW = 13,
		SerialNo = 14,
		Size = 62
	}

    /// <summary>
    /// SMType_Outputs and FMMUType_Outputs hold the same text, as do the two Inputs constants, so
    /// the string alone does not show which kind it came from.
    /// </summary>
    internal static class ESIConstants
	{
		public const string SMType_MBoxOut = "MBoxOut";
		public const string SMType_MBoxIn = "MBoxIn";
		public const string SMType_Outputs = "Outputs";
		public const string SMType_Inputs = "Inputs";
		public const string FMMUType_Outputs = "Outputs";
		public const string FMMUType_Inputs = "Inputs";
		public const string FMMUType_MBoxState = "MBoxState";

		public const string ECATVendorGroupPrefix = "ECATVendor";
	}

	internal enum ETGVendorID
	{
		Beckhoff = 2
	}
	
	/// <summary>
	/// Held as a string so that it compares directly with text values.
	/// </summary>
	internal static class LCID
	{
		public const string Eng = "1033";
	}
}
