using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ECATCfg
{
	/// <summary>
	/// Helpers shared by the library and the GUI: number parsing of ESI values, bit/byte sizes,
	/// IEC type names, value conversions and the slave tree walk.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Parses an ESI number: "#x1F" and "0x1F" are hex, anything else decimal. Null, empty and
		/// text that is no number (a string default such as "VD-IO8" or "$NODEID+0x200") give 0.
		/// </summary>
		static Int64 ParseHexDec(string s)
		{
			if (String.IsNullOrEmpty(s))
				return 0;
			s = s.Trim();
			UInt64 hex;
			Int64 dec;
			if (s.StartsWith("#x", StringComparison.OrdinalIgnoreCase) || s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return UInt64.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hex) ? (Int64)hex : 0;
			return Int64.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out dec) ? dec : 0;
		}

		/// <summary>
		/// 32-bit values above Int32.MaxValue (such as #xFFFFFFFF) wrap, so a cast to uint gives
		/// them back.
		/// </summary>
		public static int FromHexDec(string s)
		{
			return unchecked((int)ParseHexDec(s));
		}

		public static UInt64 FromHexDecU64(string s)
		{
			return unchecked((UInt64)ParseHexDec(s));
		}

		/// <summary>
		/// Shows a 32-bit revision number as "high word.low word", e.g. "#x00120003" gives "18.3".
		/// </summary>
		public static string ToVersion32(string s)
		{
			uint v = (uint)FromHexDec(s);
			return (v >> 16).ToString() + "." + (v & 0xFFFF).ToString();
		}

		public static int BitToByte(int bits)
		{
			return (bits + 7) / 8;
		}

		public static int ByteToBit(int bytes)
		{
			return bytes * 8;
		}

		public static uint ByteToBit(uint bytes)
		{
			return bytes * 8;
		}

		public static uint RoundBitAtNextByte(uint bits)
		{
			return RoundAtNextBoundary(bits, 8);
		}

		public static uint RoundAtNextBoundary(uint val, uint boundary)
		{
			return (val + boundary - 1) / boundary * boundary;
		}

		public static int us2ns(int us)
		{
			return us * 1000;
		}

		/// <summary>
		/// CANopen (EDS) and C-like type names become their IEC names; other names, such as
		/// dictionary type names like "DT1018", are returned unchanged.
		/// </summary>
		public static string NormalizeIECType(string type)
		{
			if (type == null)
				return null;
			switch (type.Trim().ToUpperInvariant())
			{
				case "BOOLEAN": return "BOOL";
				case "INTEGER8": case "INT8": return "SINT";
				case "INTEGER16": case "INT16": return "INT";
				case "INTEGER32": case "INT32": return "DINT";
				case "INTEGER64": case "INT64": return "LINT";
				case "UNSIGNED8": case "UINT8": return "USINT";
				case "UNSIGNED16": case "UINT16": return "UINT";
				case "UNSIGNED32": case "UINT32": return "UDINT";
				case "UNSIGNED64": case "UINT64": return "ULINT";
				case "REAL32": case "FLOAT": return "REAL";
				case "REAL64": case "DOUBLE": return "LREAL";
				case "VISIBLE_STRING": return "STRING";
				default: return type.Trim();
			}
		}

		/// <summary>
		/// Size in bits of an IEC type, BITn and STRING(n) included; -1 when unknown.
		/// </summary>
		public static int GetIECTypeSize(string type)
		{
			type = NormalizeIECType(type);
			if (String.IsNullOrEmpty(type))
				return -1;
			switch (type.ToUpperInvariant())
			{
				case "BOOL": case "BIT": return 1;
				case "BYTE": case "SINT": case "USINT": return 8;
				case "WORD": case "INT": case "UINT": return 16;
				case "DWORD": case "DINT": case "UDINT": case "REAL": return 32;
				case "LWORD": case "LINT": case "ULINT": case "LREAL": return 64;
			}
			int n;
			if (type.StartsWith("BIT", StringComparison.OrdinalIgnoreCase) && Int32.TryParse(type.Substring(3), out n))
				return n;
			if (type.StartsWith("STRING(", StringComparison.OrdinalIgnoreCase) && type.EndsWith(")") && Int32.TryParse(type.Substring(7, type.Length - 8), out n))
				return n * 8;
			return -1;
		}

		public static bool IsSignedIntType(string type)
		{
			switch (NormalizeIECType(type))
			{
				case "SINT": case "INT": case "DINT": case "LINT": return true;
				default: return false;
			}
		}

		/// <summary>
		/// Little-endian bytes to a value of the IEC type; unknown types give the bytes back.
		/// </summary>
		public static object FromByteArray(byte[] data, string type)
		{
			if (data == null)
				return null;
			byte[] buf = new byte[Math.Max(data.Length, 8)];
			Array.Copy(data, buf, data.Length);
			switch (NormalizeIECType(type))
			{
				case "BOOL": return buf[0] != 0;
				case "SINT": return (sbyte)buf[0];
				case "BYTE": case "USINT": return buf[0];
				case "INT": return BitConverter.ToInt16(buf, 0);
				case "WORD": case "UINT": return BitConverter.ToUInt16(buf, 0);
				case "DINT": return BitConverter.ToInt32(buf, 0);
				case "DWORD": case "UDINT": return BitConverter.ToUInt32(buf, 0);
				case "LINT": return BitConverter.ToInt64(buf, 0);
				case "LWORD": case "ULINT": return BitConverter.ToUInt64(buf, 0);
				case "REAL": return BitConverter.ToSingle(buf, 0);
				case "LREAL": return BitConverter.ToDouble(buf, 0);
				case "STRING": return Encoding.ASCII.GetString(data);
				default: return data;
			}
		}

		/// <summary>
		/// The value (a number, a bool, a string or a byte array) as little-endian bytes of the
		/// IEC type.
		/// </summary>
		public static byte[] ToByteArray(object value, string type)
		{
			if (value is byte[])
				return (byte[])value;
			CultureInfo ci = CultureInfo.InvariantCulture;
			switch (NormalizeIECType(type))
			{
				case "BOOL": return new byte[] { (byte)(Convert.ToBoolean(value, ci) ? 1 : 0) };
				case "SINT": return new byte[] { (byte)Convert.ToSByte(value, ci) };
				case "BYTE": case "USINT": return new byte[] { Convert.ToByte(value, ci) };
				case "INT": return BitConverter.GetBytes(Convert.ToInt16(value, ci));
				case "WORD": case "UINT": return BitConverter.GetBytes(Convert.ToUInt16(value, ci));
				case "DINT": return BitConverter.GetBytes(Convert.ToInt32(value, ci));
				case "DWORD": case "UDINT": return BitConverter.GetBytes(Convert.ToUInt32(value, ci));
				case "LINT": return BitConverter.GetBytes(Convert.ToInt64(value, ci));
				case "LWORD": case "ULINT": return BitConverter.GetBytes(Convert.ToUInt64(value, ci));
				case "REAL": return BitConverter.GetBytes(Convert.ToSingle(value, ci));
				case "LREAL": return BitConverter.GetBytes(Convert.ToDouble(value, ci));
				default: return Encoding.ASCII.GetBytes(Convert.ToString(value, ci));
			}
		}

		/// <summary>
		/// The value for the key, or the type's default (null for classes) when it is missing.
		/// </summary>
		public static V FindDictValue<K, V>(Dictionary<K, V> dict, K key)
		{
			V ret;
			dict.TryGetValue(key, out ret);
			return ret;
		}

		/// <summary>
		/// A template without an icon names no existing file, so nothing is copied and false is
		/// returned.
		/// </summary>
		public static bool FileCopyOverwrite(string src, string dest)
		{
			if (!File.Exists(src))
				return false;
			if (Path.GetFullPath(src) != Path.GetFullPath(dest))
				File.Copy(src, dest, true);
			return true;
		}

		/// <summary>
		/// Appends the slaves of the list in list order, each followed by the slaves of its
		/// sub-networks. With onlyEnabled, a disabled slave is left out together with its
		/// sub-networks.
		/// </summary>
		internal static void GetAllSlavesHelper(ECATSlavesList list, List<ECATSlave> resultList, bool onlyEnabled)
		{
			foreach (ECATSlave slave in list)
			{
				if (onlyEnabled && !slave.Enabled)
					continue;
				resultList.Add(slave);
				foreach (ECATSlavesList subNetwork in slave.SubNetworks)
					GetAllSlavesHelper(subNetwork, resultList, onlyEnabled);
			}
		}
	}
}
