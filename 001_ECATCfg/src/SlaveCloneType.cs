using System;
using System.Runtime.InteropServices;

namespace ECATCfg
{
    [ComVisible(true)]
    [Flags]
    public enum SlaveCloneType
    {
        Minimal = 0,
        IncludePLCVars = 0b00_0001,
        IncludePDOs = 0b00_0010,
        /// <summary>
        /// The 0b0100 bit is unassigned, so Minimal plus all named flags still differs from
        /// FullCopy.
        /// </summary>
        IncludeName = 0b0000_1000,
        IncludeManualAddr = 0b0001_0000,
        IncludeSUAssign = 0b0010_0000,
        FullCopy = 0xFFFF,
        Full = FullCopy,
        /// <summary>
        /// Everything but the PLC variables: the copy keeps the name and the manual address.
        /// </summary>
        IdentKeepingIdentity = IncludePDOs | IncludeName | IncludeManualAddr | IncludeSUAssign,
        /// <summary>
        /// PDOs and sync unit assignments only: the copy gets a new name where it is added.
        /// </summary>
        Reduced = IncludePDOs | IncludeSUAssign
    }
}
