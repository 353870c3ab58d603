using System.Collections.Generic;

namespace ECATCfg
{
    /// <summary>
    /// Class providing modules for a slot.
    /// </summary>
    public class ECATModuleClass
    {
        private string m_name;
        private string m_class;
        private string m_image;
        private List<ECATModule> m_modulesList;

        /// <summary>
        /// Builds a named module group for a slot. Modules are added afterwards through AddModule,
        /// so the list starts empty.
        /// </summary>
        internal ECATModuleClass(ESIFile.SlotTypeModuleClass esiModuleClass, string pctPath)
        {
            // The group name is taken in the same language code as module descriptions, so both
            // display in one language.
            m_name = esiModuleClass.Name.GetLang("1033");
            m_class = esiModuleClass.Class;
            m_modulesList = new List<ECATModule>();
            // Same image rule as for modules: kept only for a non-empty 16-pixel image reference
            // whose file exists, otherwise null.
            if ((esiModuleClass.ItemElementName == ESIFile.ItemChoiceType4.Image16) && (!string.IsNullOrEmpty((string)esiModuleClass.Item)) && (System.IO.File.Exists(pctPath + (string)esiModuleClass.Item)))
                m_image = pctPath + (string)esiModuleClass.Item;
        }

        /// <summary>
        /// Catch-all group for modules that belong to no class; Class is null here, which tells it
        /// apart from groups read from the file.
        /// </summary>
        internal ECATModuleClass()
        {
            m_name = "<ungrouped>";
            m_class = null;
            m_modulesList = new List<ECATModule>();
        }

        /// <summary>
        /// Name of module class as displayed in device modules folder.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Image of the module class.
        /// </summary>
        public string Image
        {
            get
            {
                return m_image;
            }
        }

        /// <summary>
        /// Class identifier of the module class.
        /// </summary>
        public string Class
        {
            get
            {
                return m_class;
            }
        }

        /// <summary>
        /// Duplicates are not filtered; adding the same module twice lists it twice.
        /// </summary>
        internal void AddModule(ECATModule module)
        {
            m_modulesList.Add(module);
        }

        /// <summary>
        /// List of modules in this class.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ECATModule> Modules
        {
            get
            {
                // Returns a read-only wrapper over the live list, so later AddModule calls show up
                // in a wrapper a caller already holds.
                return m_modulesList.AsReadOnly();
            }
        }



    }//class ModuleClass
}
