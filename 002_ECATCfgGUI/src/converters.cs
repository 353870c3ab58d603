/*
 * Formats raw process-data bytes as readable text for a multi-value binding and supplies a dynamic
 * object that answers every member lookup with one fixed value.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Dynamic;

namespace ECATCfgGUI
{
    class ByteArrayConverter2 : IMultiValueConverter
    {
        /// <summary>
        /// values[0] holds the bytes, values[1] the data type name, and an optional values[2] an
        /// enum whose name replaces the number.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] data = (byte[])values[0];
            if (data == null || data.Length == 0)
            {
                return "";
            }

            string dataType = (string)values[1];

            ECATCfg.ECATEnum enumType = null;
            if (values.Length == 3)
            {
                enumType = (ECATCfg.ECATEnum)(values[2]);
            }

            bool isSigned = ECATCfg.Utils.IsSignedIntType(dataType);

            long? sValue;
            ulong? uValue;

            // Only 1, 2, 4 or 8 bytes decode to integers, in the machine's byte order; other
            // lengths leave both values null.
            switch (data.Length)
            {
                case 1:
                    sValue = (long)(sbyte)(data[0]);
                    uValue = (ulong)(data[0]);
                    break;
                case 2:
                    sValue = (long)BitConverter.ToInt16(data, 0);
                    uValue = (ulong)BitConverter.ToUInt16(data, 0);
                    break;
                case 4:
                    sValue = (long)BitConverter.ToInt32(data, 0);
                    uValue = (ulong)BitConverter.ToUInt32(data, 0);
                    break;
                case 8:
                    sValue = BitConverter.ToInt64(data, 0);
                    uValue = BitConverter.ToUInt64(data, 0);
                    break;
                default:
                    sValue = null;
                    uValue = null;
                    break;
            }

            if (enumType != null)
            {
                ulong num;
                if (isSigned && sValue.HasValue)
                {
                    // A negative signed value wraps to a large unsigned number, so -1 is looked up
                    // and shown as 18446744073709551615.
                    num = (ulong)(sValue.Value);
                }
                else if (!isSigned && uValue.HasValue)
                {
                    num = uValue.Value;
                }
                else
                {
                    // Lengths that did not decode are looked up as 0.
                    num = 0;
                }

                string enumValue = enumType.GetString(num);
                if (enumValue != null)
                {
                    return enumValue + " (" + num.ToString() + ")";
                }
                else
                {
                    return "??? (" + num.ToString() + ")";
                }
            }

            if( dataType == "BOOL" || dataType == "BIT")
            {
                // Only the first byte counts: any nonzero value reads TRUE.
                return data[0] == 0 ? "FALSE" : "TRUE";
            }

            string value;
            // Floating types decode only at their exact size; a REAL of another length falls
            // through to the integer cases.
            if (dataType == "REAL" && data.Length == 4)
            {
                float val = BitConverter.ToSingle(data, 0);
                value = string.Format("{0}", val);
            }
            else if (dataType == "LREAL" && data.Length == 8)
            {
                double val = BitConverter.ToDouble(data, 0);
                value = string.Format("{0}", val);
            }
            else if( dataType == "STRING" ||  dataType?.StartsWith("STRING(") == true)
            {
                // The bytes are read as ASCII text, followed by a space before the hex suffix.
                value = System.Text.Encoding.ASCII.GetString(data) + " ";
            }
            else if (isSigned && sValue.HasValue)
            {
                // For a type treated as signed, bytes FE FF give "-2 (0xFFFE)".
                value = string.Format("{0}", sValue.Value);
            }
            else if (!isSigned && uValue.HasValue)
            {
                value = string.Format("{0}", uValue.Value);
            }
            else
            {
                value = "";
            }

            string hexValue;
            if( uValue.HasValue )
            {
                hexValue = string.Format(" (0x{0:X})", uValue.Value);
            }
            else
            {
                // Undecoded lengths show raw bytes instead, so three bytes 01 02 03 give " (01 02
                // 03)".
                hexValue = " (" + BitConverter.ToString(data, 0).Replace('-',' ') + ")";
            }

            return value + hexValue;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reading any member name returns the value given to the constructor.
    /// </summary>
    class EmptyItem : DynamicObject
    {
        readonly object m_value;

        public EmptyItem(object value)
        {
            m_value = value;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = m_value;
            return true;
        }
    }
}
