/*
 * Converts enum values to their Description text, falling back to the member name, and converts
 * text back by matching Description attributes first, leaving member names and anything else to
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ECATCfg
{
	/// <summary>
	/// Shows enum values by their Description attribute (the name when there is none) and reads
	/// them back from either text.
	/// </summary>
	public class EnumDescriptionTypeConverter : EnumConverter
	{
		public EnumDescriptionTypeConverter(Type type)
			: base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null)
			{
				// Enum.GetName gives null for a value with no named member, such as a flag
				// combination; the empty name makes GetField return null so the base converter
				// formats it.
				FieldInfo fi = EnumType.GetField(Enum.GetName(EnumType, value) ?? "");
				if (fi != null)
				{
					DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
					return (attr != null) ? attr.Description : fi.Name;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (FieldInfo fi in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
					// The match is exact and case-sensitive.
					if (attr != null && attr.Description == (string)value)
						return fi.GetValue(null);
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
