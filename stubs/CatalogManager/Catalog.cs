// Stand-in for the device catalog component a host hands to ECATFactory.SetCatalog as a
// CatalogManager.ICatalogInterface (Load, Query, ResetCache), which is not available here.
// ECATCfg embeds that interface as an interop type ([TypeIdentifier]), so no other assembly can
// name it: Create() returns a System.Reflection.DispatchProxy that implements it at run time and
// forwards each call to the method of the same name below.
//
// Load(path) indexes the device template files (*.xml ESI files) of a folder into an XML document:
//   <Catalog>
//     <Device VendorId="2748" ProductCode="65537" RevisionNo="131075" File="/full/path/TC100.xml"/>
//     ...
//   </Catalog>
// one Device element per device of each file, the numbers in decimal (ESI "#x" hex values
// converted), File the file's full path. Files that are no ESI file are skipped.
// Query(xpath) evaluates the XPath on this document and returns the XPathNodeIterator; ECATFactory
// writes the XPath against these names. ResetCache(path) indexes the folder again.

using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace CatalogManager
{
    public class Catalog : DispatchProxy
    {
        XmlDocument m_index = new XmlDocument();

        /// <summary>A new catalog, as the CatalogManager.ICatalogInterface object ECATFactory.SetCatalog takes.</summary>
        public static object Create()
        {
            Type intf = typeof(ECATCfg.ECATFactory).Assembly.GetType("CatalogManager.ICatalogInterface", true);
            return DispatchProxy.Create(intf, typeof(Catalog));
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            return typeof(Catalog).GetMethod(method.Name).Invoke(this, args);
        }

        public bool Load(string path)
        {
            XmlDocument index = new XmlDocument();
            XmlElement root = index.AppendChild(index.CreateElement("Catalog")) as XmlElement;
            foreach (string file in Directory.GetFiles(path, "*.xml"))
            {
                XmlDocument esi = new XmlDocument();
                try
                {
                    esi.Load(file);
                }
                catch (XmlException)
                {
                    continue;
                }
                XmlNode vendorId = esi.SelectSingleNode("/EtherCATInfo/Vendor/Id");
                if (vendorId == null)
                    continue;
                foreach (XmlElement type in esi.SelectNodes("/EtherCATInfo/Descriptions/Devices/Device/Type"))
                {
                    XmlElement dev = root.AppendChild(index.CreateElement("Device")) as XmlElement;
                    dev.SetAttribute("VendorId", ToDecimal(vendorId.InnerText));
                    dev.SetAttribute("ProductCode", ToDecimal(type.GetAttribute("ProductCode")));
                    dev.SetAttribute("RevisionNo", ToDecimal(type.GetAttribute("RevisionNo")));
                    dev.SetAttribute("File", Path.GetFullPath(file));
                }
            }
            m_index = index;
            return true;
        }

        static string ToDecimal(string value)
        {
            value = value.Trim();
            if (value.StartsWith("#x", StringComparison.OrdinalIgnoreCase))
                return UInt32.Parse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            return value == "" ? "0" : value;
        }

        public object Query(string xpath)
        {
            return m_index.CreateNavigator().Select(xpath);
        }

        public bool ResetCache(string path)
        {
            return Load(path);
        }
    }
}
