/*
 * Declares the shared enums for the configuration code: validation error codes, mailbox and FoE
 * results, master and DC states, dictionary-object flags and filters, command codes, AL status
 * codes and CoE object indices. Most are ComVisible, so COM clients see their underlying integers.
 * The types that are not ComVisible are ECATInitCmdType, ECATInitCmdResult, ALStatusCodeValue and
 * both CoE index enums. Where a value is implicit, it comes from the member's position in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ECATCfg
{
    /// <summary>
    /// Only OK is explicit, so the other codes are numbered by position: DuplicateSlaveName is 1
    /// and FirstSlaveInHotConnectGroupWithoutIdent is 9. Inserting a member in the middle renumbers
    /// every later code as COM clients see it.
    /// </summary>
    [ComVisible(true)]
    public enum ECATErrorCode
    {
        OK = 0,
        DuplicateSlaveName,
        DuplicateSlavePhysAddr,
        InvalidPLCVariable,
        Sync1CycleNotMultipleOfSync0Cycle,
        Sync1ShiftNotLessThenSync0Cycle,
        SlotsMinInstancesError,
        InHotConnectButNotAssignedToSyncUnit,
        SyncUnitWithDifferentHotConnectGroups,
        FirstSlaveInHotConnectGroupWithoutIdent,
    };

    /// <summary>
    /// Byte-sized, with protocol-specific errors at 1 to 6 and two codes at the top of the range,
    /// 0xFE and 0xFF, kept apart from them.
    /// </summary>
    [ComVisible(true)]
    public enum ECATMBXError : byte
    {
        MbxOk = 0x00,
        MbxError = 0x01,
        EoeError = 0x02,
        CoeError = 0x03,
        CoeEmergency = 0x04,
        FoeError = 0x05,
        SoeError = 0x06,
        MbxServiceNotExpected = 0xFE,
        MbxTimeout = 0xFF
    };

    /// <summary>
    /// Implicit values: Outputs is 0, Inputs is 1 and MBoxState is 2.
    /// </summary>
    [ComVisible(true)]
    public enum ECATFmmuType { Outputs, Inputs, MBoxState };

    /// <summary>
    /// Each transition has its own bit so that several can be combined in one value. For example,
    /// PS | SP is 2 + 8 = 10, and None (0) means no bits are set.
    /// </summary>
    [ComVisible(true)]
    [Flags]
    public enum ECATCoeTransition { None = 0, IP = 1, PS = 2, SO = 4, SP = 8, OP = 0x10, OS = 0x20 };

    /// <summary>
    /// After Synchronizing = 1, the values continue by position: WaitingStartTime is 2,
    /// Compensating is 3, NotSynchronized is 4, NotUsed is 5 and CompensatingWarn is 6.
    /// </summary>
    [ComVisible(true)]
    public enum ECATDCState : byte { Idle = 0, Synchronizing = 1, WaitingStartTime,
        Compensating, NotSynchronized, NotUsed, CompensatingWarn };

    /// <summary>
    /// Each member is a single bit and carries a display text in its Description attribute. A
    /// combined value such as RW | M | T is 2 + 8 + 0x40 = 0x4A.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    public enum ECATDictObjectFlags : int
    {
        [Description("Read-Only")]
        RO = 1,
        [Description("Read-Write")]
        RW = 2,
        [Description("Write-Only")]
        WO = 4,
        [Description("Mandatory")]
        M = 8,
        [Description("Optional")]
        O = 0x10,
        [Description("Conditional")]
        C = 0x20,
        [Description("TxPDO")]
        T = 0x40,
        [Description("RxPDO")]
        R = 0x80,
        [Description("Backup")]
        B = 0x100,
        [Description("Setting")]
        S = 0x200
    };

    /// <summary>
    /// The values mix two kinds. None, Tx, Rx and TxRx sit in the low four bits covered by
    /// PDOMappingFilterMask, and Wr and Rd are bits above them. For example, Tx | Wr = 0x12, and
    /// masking that with 0xF leaves 0x2 (Tx).
    /// </summary>
    [Flags]
    [ComVisible(true)]
    public enum ECATDictObjectFilter : int
    {
        /// <summary>
        /// Zero is the absence of every bit, not a bit of its own.
        /// </summary>
        All     = 0x0,
        None    = 0x1,
        Tx      = 0x2,
        Rx      = 0x4,
        TxRx    = 0x8,
        PDOMappingFilterMask = 0xF,
        Wr      = 0x10,
        Rd      = 0x20
    }

    public enum ECATInitCmdType : byte
    {
        Base = 0x00,
        CoE = 0x01,
        EoE = 0x02,
        SoE = 0x03,
        Other = 0x04
    };

    /// <summary>
    /// Implicit values: Success is 0, Timeout is 1, Failure is 2 and Start is 3.
    /// </summary>
    public enum ECATInitCmdResult : byte
    {
        Success = 0,
        Timeout,
        Failure,
        Start
    }

    /// <summary>
    /// Codes follow from NOP = 0 in declaration order, from APRD = 1 up to FRMW = 14. Reordering
    /// the members changes every code after the move.
    /// </summary>
    [ComVisible(true)]
    public enum ECATCmd
    {
        /* ecat commands */
        NOP = 0x00,
        APRD,
        APWR,
        APRW,
        FPRD,
        FPWR,
        FPRW,
        BRD,
        BWR,
        BRW,
        LRD,
        LWR,
        LRW,
        ARMW,
        FRMW,
    }

    /// <summary>
    /// The converter is named by a string and resolved at run time, so renaming or moving that
    /// class breaks the lookup without a compile error. Codes are explicit and leave gaps, such as
    /// 0x0004 and 0x0010, so casting an arbitrary ushort can produce an undefined member.
    /// </summary>
    [TypeConverterAttribute("ECATCfg.EnumDescriptionTypeConverter")]
    public enum ALStatusCodeValue : ushort
    {
        [Description("No error")]
        NoError = 0x0000,
        [Description("Unspecified error")]
        UnspecifiedError = 0x0001,
        [Description("No memory")]
        NoMemory = 0x0002,
        [Description("Invalid Device Setup")]
        InvalidDeviceSetup = 0x0003,
        [Description("Reserved due to compatibility reasons")]
        ReservedForCompatibility = 0x0005,
        [Description("Invalid requested state change")]
        InvalidRequestedStateChange = 0x0011,
        [Description("Unknown requested state")]
        UnknownRequestedState = 0x0012,
        [Description("Bootstrap not supported")]
        BootstrapNotSupported = 0x0013,
        [Description("No valid firmware")]
        NoValidFirmware = 0x0014,
        [Description("Invalid mailbox configuration")]
        InvalidMailboxConfiguration = 0x0015,
        /// <summary>
        /// This shares its description with 0x0015, so the text alone does not identify which of
        /// the two codes was reported.
        /// </summary>
        [Description("Invalid mailbox configuration")]
        InvalidMailboxConfiguration2 = 0x0016,
        [Description("Invalid sync manager configuration")]
        InvalidSyncManagerConfiguration = 0x0017,
        [Description("No valid inputs available")]
        NoValidInputsAvailable = 0x0018,
        [Description("No valid outputs")]
        NoValidOutputs = 0x0019,
        [Description("Synchronization error")]
        SynchronizationError = 0x001A,
        [Description("Sync manager watchdog")]
        SyncManagerWatchdog = 0x001B,
        [Description("Invalid sync Manager types")]
        InvalidSyncManagerTypes = 0x001C,
        [Description("Invalid output configuration")]
        InvalidOutputConfiguration = 0x001D,
        [Description("Invalid input configuration")]
        InvalidInputConfiguration = 0x001E,
        [Description("Invalid watchdog configuration")]
        InvalidWatchdogConfiguration = 0x001F,
        [Description("Slave needs cold start")]
        SlaveNeedsColdStart = 0x0020,
        [Description("Slave needs INIT")]
        SlaveNeedsINIT = 0x0021,
        [Description("Slave needs PREOP")]
        SlaveNeedsPREOP = 0x0022,
        [Description("Slave needs SAFEOP")]
        SlaveNeedsSAFEOP = 0x0023,
        [Description("Invalid input mapping")]
        InvalidInputMapping = 0x0024,
        [Description("Invalid output mapping")]
        InvalidOutputMapping = 0x0025,
        [Description("Inconsistent settings")]
        InconsistentSettings = 0x0026,
        [Description("Freerun not supported")]
        FreerunNotSupported = 0x0027,
        [Description("Synchronisation not supported")]
        SynchronisationNotSupported = 0x0028,
        [Description("Freerun needs 3buffer mode")]
        FreerunNeeds3bufferMode = 0x0029,
        [Description("Background watchdog")]
        BackgroundWatchdog = 0x002A,
        [Description("No valid Inputs and Outputs")]
        NoValidInputsAndOutputs = 0x002B,
        [Description("Fatal sync error")]
        FatalSyncError = 0x002C,
        [Description("No sync error")]
        NoSyncError = 0x002D,
        [Description("Invalid input FMMU configuration")]
        InvalidInputFmmuConfiguration = 0x002E,
        [Description("Invalid DC SYNC configuration")]
        InvalidDCSYNCconfiguration = 0x0030,
        [Description("Invalid DC latch configuration")]
        InvalidDcLatchConfiguration = 0x0031,
        [Description("PLL error")]
        PLLerror = 0x0032,
        [Description("DC sync IO error")]
        DCSyncIOError = 0x0033,
        [Description("DC sync timeout error")]
        DCSyncTimeoutError = 0x0034,
        [Description("DC invalid sync cycle time")]
        DCInvalidSyncCycleTime = 0x0035,
        [Description("DC invalid sync0 cycle time")]
        DCInvalidSync0CycleTime = 0x0036,
        [Description("DC invalid sync1 cycle time")]
        DCInvalidSync1CycleTime = 0x0037,
        [Description("MBX_AOE")]
        MBX_AOE = 0x0041,
        [Description("MBX_EOE")]
        MBX_EOE = 0x0042,
        [Description("MBX_COE")]
        MBX_COE = 0x0043,
        [Description("MBX_FOE")]
        MBX_FOE = 0x0044,
        [Description("MBX_SOE")]
        MBX_SOE = 0x0045,
        [Description("MBX_VOE")]
        MBX_VOE = 0x004F,
        [Description("EEPROM no access")]
        EEPROMnoAccess = 0x0050,
        [Description("EEPROM error")]
        EEPROMerror = 0x0051,
        [Description("External Hardware not ready")]
        ExtHwNotReady = 0x0052,
        [Description("Slave restarted locally")]
        SlaveRestartedLocally = 0x0060,
        [Description("Device identification value updated")]
        DeviceIdentificationValueUpdated = 0x0061,
        [Description("Detected Module Ident List does not match")]
        DetectedModuleIdentListDoesntMatch = 0x0070,
        [Description("Application controller available")]
        ApplicationControllerAVailable = 0x00F0
    }

    /// <summary>
    /// Implicit values run from Unknown = 0 through Init 1, PreOp 2, Boot 3, SafeOp 4, Op 5 and
    /// Fatal 6 to Stopped 7. Numeric comparisons therefore put Boot between PreOp and SafeOp.
    /// </summary>
    [ComVisible(true)]
    public enum ECATMasterState : byte { Unknown = 0, Init, PreOp, Boot, SafeOp, Op, Fatal, Stopped };

    public enum CoEObjectSubIdx : int
    {
        SmParams_DCSyncError = 0x20
    }

    public enum CoEObjectIdx : int
    {
        /// <summary>
        /// The four PDO assign indices are consecutive, so the index for sync manager n is
        /// Sm0PDOAssign + n; for n = 2 that gives 0x1C12.
        /// </summary>
        Sm0PDOAssign = 0x1C10,
        Sm1PDOAssign = 0x1C11,
        Sm2PDOAssign = 0x1C12,
        Sm3PDOAssign = 0x1C13,
        ConfiguredAddressList = 0xF020,
        ConfiguredModuleIdentList = 0xF030,
        DetectedAddressList = 0xF040,
        DetectedModuleIdentList = 0xF050,
        Sm2Params = 0x1C32,
        Sm3Params = 0x1C33,
        /// <summary>
        /// Each Start/End pair gives inclusive bounds of a 512-index block: 0x1600 to 0x17FF for
        /// RxPDO, and 0x1A00 to 0x1BFF for TxPDO.
        /// </summary>
        RxPDOStart = 0x1600,
        RxPDOEnd = 0x17FF,
        TxPDOStart = 0x1A00,
        TxPDOEnd = 0x1BFF,
    };

    /// <summary>
    /// Explicit byte values run from Pending = 0 to Done = 3.
    /// </summary>
    [ComVisible(true)]
    public enum ECATFoEState : byte { Pending = 0x00, Progress = 0x01, Error = 0x02, Done = 0x03 };

    [ComVisible(true)]
    public enum ECATFoEDirection : byte { Download = 0x00, Upload = 0x01 };
}
