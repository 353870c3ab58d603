/*
 * Converts small integer values to uppercase hex text with an optional prefix taken from the
 * converter parameter, and parses hex text back to an int.
 */
using System;
using System.Windows.Data;

namespace ECATCfgGUI
{
    class HexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only these six integer types are formatted; any other value passes through
            // unchanged. A negative sbyte formats at its own width, so -1 gives "FF".
            if (value is sbyte || value is byte || value is int || value is uint || value is short || value is ushort)
            {
                string valueStr = string.Format("{0:X}", value);
                if (parameter != null && parameter is string)
                {
                    // With parameter "0x", 255 becomes "0xFF".
                    valueStr = (string)parameter + valueStr;
                }

                return valueStr;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {

                string valueStr = (string)value;
                // The prefix is stripped only when text follows it, so a bare "0x" fails to parse
                // and yields 0.
                if (valueStr.Length > 2 && string.Compare(valueStr.Substring(0, 2), "0x", true) == 0)
                {
                    valueStr = valueStr.Substring(2);
                }
                else if (valueStr.Length > 3 && string.Compare(valueStr.Substring(0, 3), "16#", true) == 0)
                {
                    valueStr = valueStr.Substring(3);
                }

                int ret;
                // "16#1F" parses to 31; text that fails to parse returns 0 instead of raising an
                // error.
                if (int.TryParse(valueStr, System.Globalization.NumberStyles.HexNumber, null, out ret))
                {
                    return ret;
                }
                else
                {
                    return 0;
                }

            }

            // Non-string input cannot be converted back.
            throw new NotSupportedException();
        }
    }

}
