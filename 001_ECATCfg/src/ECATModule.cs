using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace ECATCfg
{
    /// <summary>
    /// Represents a module of a specific EtherCAT device.
    /// </summary>
    [ProgId("ECATCfg.ECATModule")]
    [Guid("F9EC2EDD-32BA-4AA0-B54A-9E7E4EA58C71")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATModule
    {
        private ESIFile.ModuleType m_esiModule;
        private string m_name;
        private string m_description;
        private string m_image;
        private uint m_moduleIdent;

        /// <summary>
        /// Builds the COM-facing view of one module entry. pctPath is joined to the image file name
        /// by plain string concatenation, so it must already end with a directory separator.
        /// </summary>
        internal ECATModule(ESIFile.ModuleType esiModule, string pctPath)
        {
            m_esiModule = esiModule;
            // The module type string doubles as the display name; Description below is cleared
            // when it only repeats this value.
            m_name = esiModule.Type.Value;
            m_description = esiModule.Name.GetLang("1033");
            // A description equal to the name adds nothing, so callers get null instead of a
            // duplicate.
            if (m_description == m_name)
                m_description = null;
            // The ident may be written in hex or decimal; the cast assumes the parsed value fits
            // in 32 bits.
            m_moduleIdent = (uint)Utils.FromHexDec(esiModule.Type.ModuleIdent);
            // An image is recorded only when the item is a 16-pixel image reference, the name is
            // non-empty and the file exists at load time; otherwise Image stays null.
            if ((esiModule.ItemElementName == ESIFile.ItemChoiceType2.Image16) && (!String.IsNullOrEmpty((string)esiModule.Item)) && (File.Exists(pctPath + (string)esiModule.Item)))
                m_image = pctPath + (string)esiModule.Item;
        }

        /// <summary>
        /// Name of the module.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Description of the module in english language (if available).
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
        }

        /// <summary>
        /// Ident of the module.
        /// </summary>
        public UInt32 ModuleIdent
        {
            get
            {
                return m_moduleIdent;
            }
        }

        /// <summary>
        /// Image of the module or null if no image available.
        /// </summary>
        public string Image
        {
            get
            {
                return m_image;
            }
        }

        /// <summary>
        /// EsiModule.
        /// </summary>
        internal ESIFile.ModuleType ESIModule
        {
            get
            {
                return m_esiModule;
            }
        }

    }//ECATModule
}
