/*
 * Declares managed bindings to the native ECATMasterUtils.dll, all Cdecl with UTF-16 strings, plus
 * the byte-packed record structs that its log readers fill. ECAT_OnlineConnect yields an opaque
 * UIntPtr handle that every other call takes as its first argument, except ECAT_GetNetworkAdapters
 * and ECAT_SetAlFrameworkIntf, until ECAT_OnlineDisconnect. Each call returns an ECATOnlineResult
 * status code. Reads and writes come in overload pairs on one entry point, one passing a UInt64
 * slot and one a caller-sized byte array. Each log is read in two steps: a status call gives the
 * index range, then a read call copies a batch of records into a caller array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ECATCfg
{
    internal static class ECATMasterUtils
    {
        /// <summary>
        /// Pack = 1 removes all padding, so field order and sizes here must match the native record
        /// byte for byte. The stride of the array filled by ECAT_ReadDebugLogs depends on that
        /// layout.
        /// </summary>
        [ StructLayout( LayoutKind.Sequential, Pack = 1 ) ]
		public struct TDebugLog
		{
			/// <summary>
			/// The text field is an inline buffer of this many characters, so every record has the
			/// same size however short its text is. Changing the constant changes that size.
			/// </summary>
			private const int DEBUGLOG_MAX_DATA = 100;

			public UInt32 timestamp;
			public UInt32 mask;
			[ MarshalAs( UnmanagedType.ByValTStr, SizeConst = ECATMasterUtils.TDebugLog.DEBUGLOG_MAX_DATA ) ]
			public string text;
		}

		/// <summary>
		/// Packed without padding like TDebugLog. The underlying sizes of the two enum fields,
		/// declared elsewhere, decide where info and the fields after it fall.
		/// </summary>
		[ StructLayout( LayoutKind.Sequential, Pack = 1 ) ]
		public struct TInitCmdLog
		{
			/// <summary>
			/// data always occupies this many bytes in the record, and datalen travels as a
			/// separate field.
			/// </summary>
			public const int INITCMDLOG_MAX_DATA = 8;
			/// <summary>
			/// comment is an inline buffer of this many characters.
			/// </summary>
			public const int INITCMDLOG_MAX_COMMENT = 32;

			/// <summary>
			/// Explicit layout with every view at offset 0 makes a union, so plain, coe and soe
			/// reinterpret the same bytes. Its size is that of the largest view: soe takes 5 × 2 =
			/// 10 bytes, while plain (1 + 2 + 2) and coe (2 + 1 + 1 + 1) each cover only the first
			/// 5.
			/// </summary>
			[ StructLayout( LayoutKind.Explicit ) ]
			public struct TInitCmdLogInfo
			{
				[ StructLayout( LayoutKind.Sequential, Pack = 1 ) ]
				public struct TInitCmdLogInfoPlain
				{
					public byte cmd;
					public UInt16 adp;
					public UInt16 ado;
				}

				[ StructLayout( LayoutKind.Sequential, Pack = 1 ) ]
				public struct TInitCmdLogInfoCoE
				{
					public UInt16 index;
					public byte subindex;
					public byte css;
					public byte completeAccess;
				}

				[ StructLayout( LayoutKind.Sequential, Pack = 1 ) ]
				public struct TInitCmdLogInfoSoE
				{
					public Int16 opcode;
					public Int16 driveNo;
					public Int16 idn;
					public Int16 elements;
					public Int16 attribute;
				}

				[ FieldOffset( 0 ) ]
				public TInitCmdLogInfoPlain plain;

				[ FieldOffset( 0 ) ]
				public TInitCmdLogInfoCoE coe;

				[ FieldOffset( 0 ) ]
				public TInitCmdLogInfoSoE soe;
			}

			public UInt32 timestamp;
			public ECATInitCmdResult result;
			public byte transition;
			public ECATInitCmdType type;

			public TInitCmdLogInfo info;
			public UInt16 slavePhyAddress;
			public UInt16 datalen;
			/// <summary>
			/// Marshalled as a fixed 8-byte inline block, so after a read the managed array always
			/// has that length.
			/// </summary>
			[ MarshalAs( UnmanagedType.ByValArray, SizeConst = TInitCmdLog.INITCMDLOG_MAX_DATA ) ]
			public byte[] data;
			[ MarshalAs( UnmanagedType.ByValTStr, SizeConst = TInitCmdLog.INITCMDLOG_MAX_COMMENT ) ]
			public string comment;
		}
		
		/// <summary>
		/// Opens a session. The resulting handle comes back through out_onlineHandle and is passed
		/// to the later calls and finally to ECAT_OnlineDisconnect.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_OnlineConnect", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_OnlineConnect(ECATOnlineMode mode, string commConf, byte masterIdx, out UIntPtr out_onlineHandle);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_OnlineDisconnect", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_OnlineDisconnect(UIntPtr onlineHandle);
		
		/// <summary>
		/// Only a pointer to the array's first byte crosses the boundary, with no length, so the
		/// caller must size the array for whatever the native side writes. [Out] copies the bytes
		/// back after the call.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetServerVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetServerVersion(UIntPtr onlineHandle, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] version);
		
		/// <summary>
		/// This overload and the next bind to the same native ECAT_ReadReg. The native side sees
		/// only a pointer, aimed either at this 8-byte UInt64 or at a byte array, and receives size
		/// alongside it.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadReg", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadReg(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 address, UInt16 size, out UInt64 value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadReg", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadReg(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 address, UInt16 size, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] value);
		
		/// <summary>
		/// The ref UInt64 and [In] byte[] overloads share ECAT_WriteReg. [In] means the array is
		/// only copied to native memory, never back.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WriteReg", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WriteReg(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 address, UInt16 size, ref UInt64 value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WriteReg", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WriteReg(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 address, UInt16 size, [In, MarshalAs(UnmanagedType.LPArray)] byte[] value);
		
		/// <summary>
		/// Reads return a UInt32, while ECAT_WriteEEPROM takes a UInt16, so a read value can carry
		/// more bits than a single write passes.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadEEPROM", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadEEPROM(UIntPtr onlineHandle, UInt16 slaveIdx, UInt32 address, out UInt32 value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WriteEEPROM", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WriteEEPROM(UIntPtr onlineHandle, UInt16 slaveIdx, UInt32 address, UInt16 value);
		
		/// <summary>
		/// The sync manager register and size for each direction are passed with every call rather
		/// than looked up, so the caller supplies these settings for the slave. The UInt64 and
		/// byte[] overloads follow the ECAT_ReadReg pattern.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadSDO", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadSDO(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 sendSyncmRegister, UInt16 sendSyncmSize, UInt16 recvSyncmRegister, UInt16 recvSyncmSize, UInt16 objIndex, byte objSubindex, UInt16 size, out UInt64 value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadSDO", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadSDO(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 sendSyncmRegister, UInt16 sendSyncmSize, UInt16 recvSyncmRegister, UInt16 recvSyncmSize, UInt16 objIndex, byte objSubindex, UInt16 size, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WriteSDO", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WriteSDO(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 sendSyncmRegister, UInt16 sendSyncmSize, UInt16 recvSyncmRegister, UInt16 recvSyncmSize, UInt16 objIndex, byte objSubindex, UInt16 size, ref UInt64 value);

		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WriteSDO", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WriteSDO(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 sendSyncmRegister, UInt16 sendSyncmSize, UInt16 recvSyncmRegister, UInt16 recvSyncmSize, UInt16 objIndex, byte objSubindex, UInt16 size, [In, MarshalAs(UnmanagedType.LPArray)] byte[] value);
		
		/// <summary>
		/// An out Boolean marshals by default as a 4-byte Win32 BOOL, not as a single byte.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadPDOEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadPDOEntry(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 objIndex, byte objSubindex, UInt16 size, out UInt64 value, out Boolean forced);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadPDOEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadPDOEntry(UIntPtr onlineHandle, UInt16 slaveIdx, UInt16 objIndex, byte objSubindex, UInt16 size, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] value, out Boolean forced);
		
		/// <summary>
		/// mode takes one of the three ECATPdoWriteMode values, 0 to 2.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WritePDOEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WritePDOEntry(UIntPtr onlineHandle, ECATPdoWriteMode mode, UInt16 slaveIdx, UInt16 objIndex, byte objSubindex, UInt16 size, ref UInt64 value);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_WritePDOEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_WritePDOEntry(UIntPtr onlineHandle, ECATPdoWriteMode mode, UInt16 slaveIdx, UInt16 objIndex, byte objSubindex, UInt16 size, [In, MarshalAs(UnmanagedType.LPArray)] byte[] value);
		
		/// <summary>
		/// maxSlaves gives the array's capacity, and count returns how many entries the scan wrote.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ScanNetwork", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ScanNetwork(UIntPtr onlineHandle, UInt32 maxSlaves, [Out, MarshalAs(UnmanagedType.LPArray)] ECATMaster.TScanNetworkSlave[] slaves, out UInt16 count);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetMasterState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetMasterState(UIntPtr onlineHandle, out ECATMasterState out_state);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_SetMasterState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_SetMasterState(UIntPtr onlineHandle, ECATMasterState state);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetFullMasterState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetFullMasterState(UIntPtr onlineHandle, out ECATMasterState out_state, out ECATMasterState out_targetState, out ECATDCState out_dcState, out ECATNetworkState out_netState, out Boolean out_drivesClock);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetSlaveState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetSlaveState(UIntPtr onlineHandle, UInt16 slaveIdx, out ECATSlaveState out_state);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_SetSlaveState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_SetSlaveState(UIntPtr onlineHandle, UInt16 slaveIdx, ECATSlaveState state);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetSlaveLastEmergency", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetSlaveLastEmergency(UIntPtr onlineHandle, UInt16 slaveIdx, out UInt32 out_erroCnt, out UInt16 out_lastEmergencyCode, out byte out_lastEmergencyReg, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] out_lastEmergencyData);
		
		/// <summary>
		/// Needs no handle, so it can run before ECAT_OnlineConnect. The native SAFEARRAY of
		/// strings is converted by the marshaller into a managed string[].
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetNetworkAdapters", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetNetworkAdapters([MarshalAs(UnmanagedType.SafeArray)] out string[] array);
		
		/// <summary>
		/// Starts a transfer and returns a separate 64-bit foeHandle. Progress polling and stopping
		/// need both this handle and the online handle.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_StartFoEDownload", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_StartFoEDownload(UIntPtr onlineHandle, UInt16 slaveIdx, String filename, ECATFoEDirection direction, UInt32 password, out UInt64 foeHandle);
		
		/// <summary>
		/// filename is a StringBuilder filled by the native side, with filenameSize stating its
		/// room, so the builder's capacity has to cover that value.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_FoEDownloadProgress", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_FoEDownloadProgress(UIntPtr onlineHandle, UInt64 foeHandle, StringBuilder filename, UInt16 filenameSize, out ECATFoEState state, out ECATFoEDirection direction, out UInt32 fileSize, out UInt32 dataLeftSize, out UInt32 errorCode, out ECATMBXError mbxError);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_StopFoEDownload", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_StopFoEDownload(UIntPtr onlineHandle, UInt64 foeHandle);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_SetAlFrameworkIntf", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_SetAlFrameworkIntf(UIntPtr intf);

		/// <summary>
		/// First step of reading the init command log: returns the index range currently held.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetInitCmdLogStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetInitCmdLogStatus(UIntPtr onlineHandle, out UInt32 firstIdx, out UInt32 lastIdx);
		
		/// <summary>
		/// Second step: reads up to maxRecords records starting at firstIdx into logs, and
		/// numRecords tells how many arrived. maxRecords is a byte, so one call returns at most 255
		/// records, and a longer range takes several calls.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadInitCmdLogs", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadInitCmdLogs(UIntPtr onlineHandle, UInt32 firstIdx, byte maxRecords, [Out, MarshalAs(UnmanagedType.LPArray)] ECATMasterUtils.TInitCmdLog[] logs, out byte numRecords);

		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetDebugLogStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetDebugLogStatus(UIntPtr onlineHandle, out UInt32 firstIdx, out UInt32 lastIdx);
		
		/// <summary>
		/// Follows the same two-step pattern as the init command log, using ECAT_GetDebugLogStatus
		/// first and TDebugLog records.
		/// </summary>
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_ReadDebugLogs", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_ReadDebugLogs(UIntPtr onlineHandle, UInt32 firstIdx, byte maxRecords, [Out, MarshalAs(UnmanagedType.LPArray)] ECATMasterUtils.TDebugLog[] logs, out byte numRecords);
		
		[DllImport("ECATMasterUtils.dll", EntryPoint = "ECAT_GetRedundancyState", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ECATOnlineResult ECAT_GetRedundancyState(UIntPtr onlineHandle, out Boolean isConfigured, out Boolean isActive, out UInt16 numSlavesFront, out UInt16 numSlavesBack);


		public const int ECAT_MAX_VALUE_LEN = 128;
	}
}
