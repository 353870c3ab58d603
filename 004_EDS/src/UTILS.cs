/*
 * Converts INI string values to numbers. The optional variants map null or empty input to null,
 * and every one except the boolean parse goes through FromHex.
 */
using System;
using System.Collections.Generic;

namespace EDS
{
    static class Utils
    {
        public static bool? ParseBooleanOpt(string s)
        {
            if (!String.IsNullOrEmpty(s))
            { 
                // Decimal only: 1 or 2 gives true and 0 gives false, while 0x1 throws
                // FormatException.
                return Convert.ToUInt32(s) != 0; 
            }
            else
            { 
                return null; 
            }
        }

        public static byte? ParseByteOpt(string s)
        {
            if (!String.IsNullOrEmpty(s))
            {
                // The cast drops high bits unchecked by default, so 0x1FF yields 0xFF;
                // ParseUShortOpt truncates the same way to 16 bits.
                return (byte)Utils.FromHex(s);
            }
            else
            {
                return null;
            }
        }

        public static uint? ParseUIntOpt(string s)
        {
            if (!String.IsNullOrEmpty(s))
            {
                return Utils.FromHex(s);
            }
            else
            {
                return null;
            }
        }

        public static ushort? ParseUShortOpt(string s)
        {
            if (!String.IsNullOrEmpty(s))
            {
                return (ushort)Utils.FromHex(s);
            }
            else
            {
                return null;
            }
        }

        public static uint FromHex(string s)
        {
            //numbers starting with 0x are interpreted as hex value
            if (s.StartsWith("0x"))
            {
                return Convert.ToUInt32(s.Substring(2), 16);
            }
            else
            {
                return Convert.ToUInt32(s);
            }
        }

        /// <summary>
        /// For a reference-type TValue, a missing key and a key stored with a null value both come
        /// back as null.
        /// </summary>
        public static TValue FindDictValue<TKey,TValue>(IReadOnlyDictionary<TKey, TValue> dict, TKey key)
        {
            TValue value;
            if(dict.TryGetValue(key, out value))
            {
                return value;
            }
            else
            {
                //return default value if key not found
                return default(TValue);
            }
        }
    }
}
