/*
 * Holds the outcome of a configuration check as an immutable record: a result code plus optional
 * context saying which object, property, value, control and subitem it concerns. Both constructors
 * are internal, and every field is assigned only there, so callers outside the assembly can only
 * read results. ToString turns the record into display text: an explicit message wins, and
 * otherwise the text is built from the code and the property value.
 */
using System;

namespace ECATCfg
{
    /// <summary>
    /// Return codes for methods and properties.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("ECATCfg.ECATError")]
    [System.Runtime.InteropServices.Guid("0D2B320E-1A6C-43B9-BD14-B5AE3AC2C907")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ECATError
    {
        /// <summary>
        /// Result code. The parameterless constructor sets it to OK, and the full constructor takes
        /// it from the caller.
        /// </summary>
        private readonly ECATErrorCode m_code;
        private readonly string m_propertyName;
        /// <summary>
        /// Offending value. ToString appends it to the code's fixed text, so it should render
        /// readably through its own ToString.
        /// </summary>
        private readonly object m_propertyValue;
        private readonly object m_obj;
        private readonly string m_msg;

        private readonly string m_ctrlName;

        private readonly object m_subItem;

        /// <summary>
        /// Makes a success result. Every context field keeps its default of null.
        /// </summary>
        internal ECATError()
        {
            m_code = ECATErrorCode.OK;
        }

        /// <summary>
        /// The message, control name and subitem are optional and default to null. With no message,
        /// ToString falls back to the text built from the code.
        /// </summary>
        internal ECATError(ECATErrorCode code, object obj, string propertyName, object propertyValue, string msg = null, string ctrlName = null, object subItem = null)
        {
            m_code = code;
            m_propertyName = propertyName;
            m_propertyValue = propertyValue;
            m_obj = obj;
            m_msg = msg;
            m_ctrlName = ctrlName;
            m_subItem = subItem;
        }

        /// <summary>
        /// Return code.
        /// </summary>
        public ECATErrorCode Code
        {
            get
            {
                return m_code;
            }
        }

        /// <summary>
        /// Message.
        /// </summary>
        public string Msg
        {
            get
            {
                return m_msg;
            }
        }

        /// <summary>
        /// Object causing the error (most probably slave).
        /// </summary>
        public object Obj
        {
            get
            {
                return m_obj;
            }
        }

        /// <summary>
        /// Name of the property causing the error.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return m_propertyName;
            }
        }

        /// <summary>
        /// Property Value.
        /// </summary>
        public object PropertyValue
        {
            get
            {
                return m_propertyValue;
            }
        }

        /// <summary>
        /// Name of the control where the error occured, or null if more than one control.
        /// </summary>
        public string CtrlName
        {
            get
            {
                return m_ctrlName;
            }
        }

        /// <summary>
        /// Name of the subitem in the control (if applicaple, otherwise null).
        /// </summary>
        public object SubItem
        {
            get
            {
                return m_subItem;
            }
        }

        /// <summary>
        /// String.
        /// </summary>
        public override string ToString()
        {
            // Any non-null message is returned unchanged, even an empty one, and the code is then
            // ignored. For example, a message of "" makes ToString return "".
            if (m_msg != null)
            {
                return m_msg;
            }
            // Each failure code maps to fixed text followed by the property value. For example,
            // DuplicateSlaveName with value "Drive1" gives "Duplicate slave name: Drive1". A null
            // value gives the text with an empty suffix, because string concatenation treats null
            // as "".
            switch (m_code)
            {
                // The OK text never includes the property value.
                case ECATErrorCode.OK:
                    return "OK";
                case ECATErrorCode.DuplicateSlaveName:
                    return "Duplicate slave name: " + m_propertyValue?.ToString();
                case ECATErrorCode.DuplicateSlavePhysAddr:
                    return "Duplicate slave physical address: " + m_propertyValue?.ToString();
                case ECATErrorCode.InvalidPLCVariable:
                    return "Invalid PLC variable: " + m_propertyValue?.ToString();
                case ECATErrorCode.Sync1CycleNotMultipleOfSync0Cycle:
                    return "SYNC1 cycle time must be multiple of SYNC0 cycle time: " + m_propertyValue?.ToString();
                case ECATErrorCode.Sync1ShiftNotLessThenSync0Cycle:
                    return "SYNC1 shift time must be less then SYNC0 cycle time: " + m_propertyValue?.ToString();
                case ECATErrorCode.SlotsMinInstancesError:
                    return "Not enough modules assigned to slot: " + m_propertyValue?.ToString();
                case ECATErrorCode.InHotConnectButNotAssignedToSyncUnit:
                    return "Slave in a HotConnect group must be assigned to a syncunit: " + m_propertyValue?.ToString();
                case ECATErrorCode.SyncUnitWithDifferentHotConnectGroups:
                    return "A SyncUnit can not contain slaves from different HotConnect groups: " + m_propertyValue?.ToString();
                case ECATErrorCode.FirstSlaveInHotConnectGroupWithoutIdent:
                    return "First slave in HotConnect group must have identification enabled: " + m_propertyValue?.ToString();
                // Any code without its own case, including values added to the enum later, falls
                // through to "???".
                default:
                    return "???";
            }
        }

    } //ECATError

}
