/*
 * COM-visible contract, fixed by its Guid, for an item reporting bit length, data type and
 * direction, and holding settable PLC variable strings.
 */
using System;
using System.Runtime.InteropServices;

namespace ECATCfg
{
    [ComVisible(true)]
    [Guid("153EE09C-C7C5-4A1B-B019-F9479EC4AE72")]
    public interface IAssignableObject
    {
		int BitLen { get; }
		string DataType { get; }
        string PLCVariable { get; set; }
        string PLCVariableInfo { get; set; }
		bool IsInput { get; }
    }
}
