/*
 * Wraps a native debug log record as a read-only object, copying its timestamp, mask and text, and
 * formats the timestamp for display.
 */
using static ECATCfg.ECATMasterUtils;
using System;

namespace ECATCfg
{
    public class ECATDebugLog
    {
        internal ECATDebugLog(TDebugLog log)
        {
            Timestamp = log.timestamp;
            Mask = log.mask;
            Text = log.text;
        }

        public UInt32 Timestamp { get; private set; }
        public UInt32 Mask { get; private set; }
        public string Text { get; private set; }

        public string TimestampString
        {
            // Timestamp is treated as seconds since the Unix epoch, converted to the machine's
            // local time zone and formatted by the current culture.
            get { return DateTimeOffset.FromUnixTimeSeconds(Timestamp).LocalDateTime.ToString(); }
        }
    }
}
