/*
 * Defines four check modes (none, full equality, or equality of only the low word or high word),
 * each labelled by a Description attribute.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ECATCfg
{
    [ComVisible(true)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RevisionNoCheckType
    {
        [Description("No")]
        NONE,
        [Description("==")]
        EQ,
        [Description("LoWord ==")]
        LW_EQ,
        [Description("HiWord ==")]
        HW_EQ
    }
}
