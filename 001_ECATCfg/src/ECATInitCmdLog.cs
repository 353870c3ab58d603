/*
 * Turns a native init-command log record into an immutable object with the slave's name attached,
 * keeping only the fields that belong to its command type. Base commands fill the Base_
 * properties, CoE commands fill the CoE_ properties, and the other set stays null. ToTSVString
 * renders one tab-separated row with blank columns for fields that do not apply.
 */
using static ECATCfg.ECATMasterUtils;
using System;
using System.Linq;

namespace ECATCfg
{
    public class ECATInitCmdLog
    {
        internal ECATInitCmdLog(TInitCmdLog log, string slaveName)
        {
            Timestamp = log.timestamp;
            Result = log.result;
            Transition = (ENIFile.TransitionType)(log.transition);
            Type = log.type;
            SlavePhyAddress = log.slavePhyAddress;
            SlaveName = slaveName;
            DataLen = log.datalen;

            // At most 8 data bytes are copied, while DataLen keeps the reported length. For
            // example, a datalen of 20 gives an 8-byte Data array but a DataLen of 20.
            int datalen = Math.Min((int)log.datalen, 8);
            Data = new byte[datalen];
            Array.Copy(log.data, Data, datalen);

            Comment = log.comment;

            if (Type == ECATInitCmdType.Base)
            {
                Base_cmd = (ECATCmd)log.info.plain.cmd;
                Base_adp = log.info.plain.adp;
                Base_ado = log.info.plain.ado;
            }
            else if (Type == ECATInitCmdType.CoE)
            {
                CoE_index = log.info.coe.index;
                CoE_subindex = log.info.coe.subindex;
                // Any nonzero flag counts as true.
                CoE_completeAccess = (log.info.coe.completeAccess != 0);
                CoE_css = log.info.coe.css;
            }
        }

        public string ToTSVString()
        {
            // For example, the bytes 0x01 and 0xAB become "01 AB".
            var dataStr = BitConverter.ToString(Data).Replace('-', ' ');

            // Both row shapes have 11 columns: name, result, transition, type, cmd, adp, ado,
            // index, subindex, comment and data. CoE complete-access and css are not written.
            if (Type == ECATInitCmdType.Base)
                return string.Join("\t", new object[]
                { SlaveName, Result, Transition, Type, Base_cmd, Base_adp, Base_ado, "", "", Comment, dataStr});

            if (Type == ECATInitCmdType.CoE)
                return string.Join("\t", new object[]
                { SlaveName, Result, Transition, Type, "", "", "", CoE_index, CoE_subindex, Comment, dataStr});

            // Other command types produce an empty string instead of a row.
            return "";
        }

        public UInt32 Timestamp { get; private set; }
        public string TimestampString
        {
            get { return DateTimeOffset.FromUnixTimeSeconds(Timestamp).LocalDateTime.ToString(); }
        }
        public ECATInitCmdResult Result { get; private set; }
        public ENIFile.TransitionType Transition { get; private set; }
        public ECATInitCmdType Type { get; private set; }
        public UInt16 SlavePhyAddress { get; private set; }
        public string SlaveName { get; private set; }
        public byte[] Data { get; private set; }
        public UInt16 DataLen { get; private set; }
        public string Comment { get; private set; }

        // ADO fields.
        public ECATCmd? Base_cmd { get; private set; }
        public UInt16? Base_adp { get; private set; }
        public UInt16? Base_ado { get; private set; }

        // CoE fields.
        public UInt16? CoE_index { get; private set; }
        public byte? CoE_subindex { get; private set; }
        public bool? CoE_completeAccess { get; private set; }
        public byte? CoE_css { get; private set; }

    };
}
