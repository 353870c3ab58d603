/*
 * Builds a sorted lookup from numeric enumeration values to display names out of an ESI data type,
 * along with its normalized base type. The fields are marked as data contract members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ECATCfg
{
    [DataContract(IsReference = true)]
    public class ECATEnum
    {
        [DataMember(Name = "Values")]
        readonly SortedList<ulong, string> m_values;

        [DataMember(Name = "BaseType")]
        readonly string m_baseType;

        ECATEnum()
        {
        }

        internal ECATEnum(ESIFile.DataTypeType t)
        {
            // Only data types flagged as enumerations may be passed here.
            Trace.Assert(t.IsEnum);

            m_values = new SortedList<ulong, string>();
            foreach (ESIFile.EnumInfoType e in t.Items)
            {
                try
                {
                    // Each entry is parsed with Utils.FromHexDecU64 and paired with its
                    // GetLang("1033") text. Any entry that throws, including a duplicate value, is
                    // silently dropped, so the first occurrence of a value wins.
                    m_values.Add(Utils.FromHexDecU64(e.Enum), e.Text.GetLang("1033"));
                }
                catch
                {
                }
            }

            m_baseType = Utils.NormalizeIECType(t.BaseType);
        }

        public IEnumerable<KeyValuePair<UInt64, string>> Values
        {
            // Enumerates pairs in ascending numeric order, as kept by the SortedList.
            get { return m_values; }
        }

        public string BaseType
        {
            get { return m_baseType; }
        }

        public string GetString(UInt64 val)
        {
            string str;
            // Values with no matching entry return null rather than throwing.
            if (m_values.TryGetValue(val, out str))
                return str;
            return null;
        }
    }
}
