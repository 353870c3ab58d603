using System;
using System.IO;
using System.Xml;

namespace ECATCfgXML
{
	/// <summary>
	/// An XmlTextWriter that writes every element and attribute without a prefix or namespace and
	/// drops the xmlns declarations, so a serialized document carries no namespaces at all.
	/// </summary>
	public class NoNamespaceXmlWriter : XmlTextWriter
	{
		bool m_skipAttribute;

		public NoNamespaceXmlWriter(TextWriter output)
			: base(output)
		{
			Formatting = Formatting.Indented;
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			base.WriteStartElement(null, localName, null);
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			// xmlns and xmlns:xx declarations are swallowed up to their WriteEndAttribute.
			if (prefix == "xmlns" || (String.IsNullOrEmpty(prefix) && localName == "xmlns"))
			{
				m_skipAttribute = true;
				return;
			}
			base.WriteStartAttribute(null, localName, null);
		}

		public override void WriteString(string text)
		{
			if (!m_skipAttribute)
				base.WriteString(text);
		}

		public override void WriteEndAttribute()
		{
			if (!m_skipAttribute)
				base.WriteEndAttribute();
			m_skipAttribute = false;
		}

		public override void WriteQualifiedName(string localName, string ns)
		{
			base.WriteQualifiedName(localName, null);
		}
	}
}
