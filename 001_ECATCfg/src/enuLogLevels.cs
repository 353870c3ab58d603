/*
 * Four log severities valued 1 to 4 in rising order, so no member equals zero.
 */
using System.Runtime.InteropServices;

namespace ECATCfg
{
    [ComVisible(true)]
    public enum enuLogLevels
    {
        LEV_INFO = 1,
        LEV_WARNING = 2,
        LEV_ERROR = 3,
        LEV_CRITICAL = 4
    }
}
