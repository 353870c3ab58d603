/*
 * Models one module slot of a slave, linking a slot position on the slave to an entry in the slave
 * template's slot list and tracking which module ident is plugged into it. Most template-derived
 * properties go through GetESISlot, which indexes the template's slot array with the stored ESI
 * index, so Parent and its Template must be set before they are read. Assigning a module ident
 * checks it against CompatibleModulesIdent, stores it through SetProperty (change notification
 * plus project modified flag), then has the parent slave drop the old module and add the new one.
 * Clone copies indices and ident onto a new parent without running that assignment logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using System.IO;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// IsReference = true makes the data contract serializer preserve object identity, so the
    /// Parent back-reference to the owning slave can be written without recursing endlessly.
    /// </summary>
    [DataContract(IsReference = true)]
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    ProgId("ECATCfg.ECATSlot"),
    Guid("B4143FA3-58AB-4DB4-8054-8B72470287E4")]
    public class ECATSlot : INotifyPropertyChanged
    {
        /// <summary>
        /// Position of the slot on the owning slave, exposed read-only through SlaveSlotIdx.
        /// </summary>
        [DataMember(Name = "SlaveSlotIdx")]
        private int m_slaveSlotIdx;

        /// <summary>
        /// Index into the array returned by the template's GetESISlots; every GetESISlot call
        /// depends on it being in range.
        /// </summary>
        [DataMember(Name = "ESISlotIdx")]
        private int m_esiSlotIdx;

        /// <summary>
        /// Back-reference to the owning slave; AssignedModule, the compatibility lists and the
        /// increment properties all read the template through it.
        /// </summary>
        [DataMember(Name = "Parent")]
        private ECATSlave m_parent;

        /// <summary>
        /// Zero means the slot is empty; any other value is a module ident that was checked against
        /// the slot when it was set.
        /// </summary>
        [DataMember(Name = "AssignedModuleIdent")]
        private UInt32 m_assignedModuleIdent;

        /// <summary>
        /// internal constructor
        /// creates a slot with the specified slaveSlotIdx and esiSlotIdx (indices of the slot element (esi and slave))
        /// assigns the slot to the specified parent (slave)
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="slaveSlotIdx"></param>
        internal ECATSlot(ECATSlave parent, int slaveSlotIdx, int esiSlotIdx)
        {
            m_slaveSlotIdx = slaveSlotIdx;
            m_esiSlotIdx = esiSlotIdx;

            // A new slot starts empty; the template default from GetDefaultModuleIdent is not
            // applied by this constructor.
            m_assignedModuleIdent = 0;
            m_parent = parent;
        }

        /// <summary>
        /// Copy constructor for Clone; fields are copied directly, so no property notification
        /// fires, the modified flag is not set and the new parent gets no AddModule call.
        /// </summary>
        private ECATSlot(ECATSlave parent, ECATSlot src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            
            m_slaveSlotIdx = src.m_slaveSlotIdx;
            m_esiSlotIdx = src.m_esiSlotIdx;
            m_assignedModuleIdent = src.m_assignedModuleIdent;
            m_parent = parent;
        }

        public virtual ECATSlot Clone(ECATSlave parent)
        {
            ECATSlot clonedSlot = new ECATSlot(parent, this);
            return clonedSlot;
        }

        /// <summary>
        /// gets the name of the slot (temlate specific)
        /// </summary>
        public string Name
        {
            // Takes the slot name text for the language key "1033" from the template slot entry.
            get { return GetESISlot().Name.GetLang("1033"); }
        }

        /// <summary>
        /// gets the slot group (template specific)
        /// </summary>
        public int SlotGroup
        {
            get
            {
                string sg = GetESISlot().SlotGroup;

                // A missing or empty group string gives -1; otherwise the text is parsed by
                // Utils.FromHexDec.
                if (!string.IsNullOrEmpty(sg))
                    { return Utils.FromHexDec(sg); }
                else
                    { return -1; }
            }
        }

        /// <summary>
        /// owning slave
        /// </summary>
        public ECATSlave Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        /// <summary>
        /// gets or sets the ident of the module assigned to the slot
        /// ident == 0 means no module assigned
        /// ident must be compatible with the slot
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public uint AssignedModuleIdent
        {
            get { return m_assignedModuleIdent; }
            set
            {
                // Assigning the current value returns early, so the same module is not removed and
                // re-added on the parent.
                if (value == m_assignedModuleIdent) { return; }

                ESIFile.ModuleType oldModule = null;
                ESIFile.ModuleType newModule = null;

                // Zero clears the slot and skips validation; only a non-zero ident must be
                // compatible and present in the template.
                if (value != 0)
                {
                    // Both checks run before any state changes, so a thrown ArgumentException
                    // leaves the slot and the parent untouched.
                    if (!IsCompatibleWithModule(value))
                        { throw new ArgumentException("Invalid ModuleIdent: module not compatible"); }

                    newModule = m_parent.Template.GetESIModule(value);

                    if (newModule == null)
                        { throw new ArgumentException("Invalid ModuleIdent: module non found"); }
                }

                // The old module is looked up before the field is overwritten, because the lookup
                // uses the ident still stored.
                if (m_assignedModuleIdent != 0)
                    { oldModule = m_parent.Template.GetESIModule(m_assignedModuleIdent); }

                // Stores the new ident, raises "AssignedModuleIdent" and marks the project
                // modified; e.g. changing from ident A to B sets the field to B here, then the
                // parent removes module A for this slot and adds module B.
                SetProperty<uint>(ref m_assignedModuleIdent, value, "AssignedModuleIdent");

                if (oldModule != null)
                    { m_parent.RemoveModule(oldModule, this); }

                if (newModule != null)
                    { m_parent.AddModule(newModule, this); }

                // These two properties are computed from the ident, so bindings are told to
                // re-read them after the change.
                NotifyPropertyChanged("AssignedModule");
                NotifyPropertyChanged("AssignedModuleName");
            }
        }

        /// <summary>
        /// Returns false when the slot lists no items, since CompatibleModulesIdent then returns
        /// null; otherwise a linear search for the ident.
        /// </summary>
        public bool IsCompatibleWithModule(uint ident)
        {
            uint[] compatibleIdents = CompatibleModulesIdent;
            if (compatibleIdents == null) { return false; }

            return !(Array.FindIndex(compatibleIdents, item => item == ident) == -1);
        }

        /// <summary>
        /// gets the esi slot index (internal use)
        /// </summary>
        internal int ESISlotIdx
        {
            get { return m_esiSlotIdx; }
        }

        /// <summary>
        /// gets the slave slot index
        /// </summary>
        public int SlaveSlotIdx
        {
            get { return m_slaveSlotIdx; }
        }

        /// <summary>
        /// gets the assigned slot module
        /// </summary>
        public ECATModule AssignedModule
        {
            get
            {
                // Builds a new ECATModule on every read, so two reads return different objects for
                // the same ident.
                if (!HasAssignedModule()) { return null; }

                string templateDir = Path.GetDirectoryName(m_parent.Template.FullFileName) + Path.DirectorySeparatorChar;

                return new ECATModule(m_parent.Template.GetESIModule(m_assignedModuleIdent), templateDir);
            }
        }

        public bool HasAssignedModule()
        {
            // A slot counts as filled only when it has a non-zero ident and an owning slave to
            // resolve it through.
            return ((m_assignedModuleIdent != 0) && (m_parent != null));
        }
        
        internal List<ECATDictObject> GetDictObjectsList(ECATDictObjectFilter filterType)
        {
            // Empty slots return null rather than an empty list; callers must check for it.
            if (!HasAssignedModule()) { return null; }

            return ECATDictObject.GetDictObjectsList(AssignedModule.ESIModule.Profile, filterType, this);
        }

        internal  ECATDictObject FindDictObject(int index, int? subindex)
        {
            // Same null result for an empty slot as GetDictObjectsList.
            if (!HasAssignedModule()) { return null; }

            return ECATDictObject.FindDictObject(AssignedModule.ESIModule.Profile, index, subindex, this);
        }

        /// <summary>
        /// gets the assigned module name
        /// </summary>
        public string AssignedModuleName
        {
            get
            {
                ECATModule assignedModule = AssignedModule;
                return assignedModule != null ? assignedModule.Name : null;
            }
        }

        /// <summary>
        /// Only ident-based slots can have a default: the first entry whose Default parses to 1
        /// wins, and 0 means no default.
        /// </summary>
        internal uint GetDefaultModuleIdent()
        {
            ESIFile.SlotType l_slot = GetESISlot();
            object[] items = l_slot.Items;

            if (items == null || items.Length == 0)
                { return 0; }

            // Class-based slots, recognised by the first item's type, have no default module.
            if (items[0].GetType() != typeof(ESIFile.SlotTypeModuleIdent))
                { return 0; }

            // The loop casts every item to SlotTypeModuleIdent, relying on all items having the
            // same type as the first.
            foreach (ESIFile.SlotTypeModuleIdent moduleIdent in items)
            {
                if (Utils.FromHexDec(moduleIdent.Default) == 1)
                    { return (uint)Utils.FromHexDec(moduleIdent.Value); }
            }
            return 0;
        }
                
        /// <summary>
        /// gets a list of module that fit into the slot
        /// </summary>
        /// <returns></returns>
        public uint[] CompatibleModulesIdent
        {
            // Works in two modes chosen by the type of the first item: ident lists are parsed
            // directly, while class lists are matched against every module in the template.
            // Returns null when the slot has no items or the template has no modules, and an empty
            // array when the first item is of neither type.
            get
            {
                List<uint> compatModulesIdent = new List<uint>();
                ESIFile.SlotType l_slot = this.GetESISlot();
                object[] items = l_slot.Items;

                if (items == null || items.Length == 0) { return null; }

                // get modules by ident
                if (items[0].GetType() == typeof(ESIFile.SlotTypeModuleIdent))
                {
                    foreach (ESIFile.SlotTypeModuleIdent moduleIdent in items)
                    {
                        compatModulesIdent.Add((uint)Utils.FromHexDec(moduleIdent.Value));
                    }
                }
                // get modules by class
                else if (items[0].GetType() == typeof(ESIFile.SlotTypeModuleClass))
                {
                    // Class mode searches the whole module list of the template content; a module
                    // is included once for each listed class entry its ModuleClass equals.
                    ESIFile.EtherCATInfoDescriptionsModule[] modules = m_parent.Template.PCTContent.EtherCATconfig.Modules;

                    if (modules == null || modules.Length == 0)
                        { return null; }

                    foreach (ESIFile.SlotTypeModuleClass classModule in items)
                    {
                        foreach (ESIFile.EtherCATInfoDescriptionsModule module in modules)
                        {
                            if (module.Type.ModuleClass == classModule.Class)
                            {
                                compatModulesIdent.Add((uint)Utils.FromHexDec(module.Type.ModuleIdent));
                            }
                        }
                    }
                }
                return compatModulesIdent.ToArray();
            }
        }

        /// <summary>
        /// Gets a array containing the list of compatible ECATModuleClass from the module slot
        /// </summary>
        public ECATModuleClass[] CompatibleModuleClasses
        {
            // Groups compatible modules for display: ident mode gathers all resolvable modules
            // into one ECATModuleClass built with the default constructor, while class mode makes
            // one group per listed class.
            get
            {
                List<ECATModuleClass> compatForModuleClass = new List<ECATModuleClass>();
                ESIFile.SlotType l_slot = this.GetESISlot();
                object[] items = l_slot.Items;
                if (items == null || items.Length == 0) { return null; }
                string templateDir = Path.GetDirectoryName(m_parent.Template.FullFileName) + Path.DirectorySeparatorChar;

                // get modules by ident
                // items refer to the element type of choice and can be SlotTypeModuleIdent or SlotTypeModuleClass
                if (items[0].GetType() == typeof(ESIFile.SlotTypeModuleIdent))
                {
                    ECATModuleClass mc = new ECATModuleClass();
                    
                    foreach (ESIFile.SlotTypeModuleIdent moduleIdent in items)
                    {
                        ESIFile.ModuleType mt = m_parent.Template.GetESIModule((uint)Utils.FromHexDec(moduleIdent.Value));
                        
                        // Idents that the template cannot resolve are skipped rather than
                        // reported.
                        if(mt != null) { mc.AddModule(new ECATModule(mt, templateDir)); }
                    }

                    // Groups with no modules are left out, so the result can be an empty array.
                    if (mc.Modules.Count != 0)
                        { compatForModuleClass.Add(mc); }
                }

                // get modules by class
                else if (items[0].GetType() == typeof(ESIFile.SlotTypeModuleClass))
                {
                    ESIFile.EtherCATInfoDescriptionsModule[] modules = m_parent.Template.PCTContent.EtherCATconfig.Modules;

                    // No modules in the template gives null, as in CompatibleModulesIdent.
                    if (modules == null || modules.Length == 0) { return null; }

                    foreach (ESIFile.SlotTypeModuleClass classModule in items)
                    {
                        ECATModuleClass mc2 = new ECATModuleClass(classModule, templateDir);

                        foreach (ESIFile.EtherCATInfoDescriptionsModule module in modules)
                        {
                            if (module.Type.ModuleClass == classModule.Class)
                                { mc2.AddModule(new ECATModule(module, templateDir)); }
                        }

                        if (mc2.Modules.Count != 0)
                            { compatForModuleClass.Add(mc2); }
                    }
                }

                return compatForModuleClass.ToArray();
            }
        }

        /// <summary>
        /// Path to the slot image, resolved next to the template file; null unless the slot's item
        /// choice is Image16x14 with a non-empty name and the file exists.
        /// </summary>
        public string Image
        {
            get
            {
                ESIFile.SlotType esiSlot = GetESISlot();

                if (esiSlot.ItemElementName == ESIFile.ItemChoiceType5.Image16x14 && !string.IsNullOrEmpty((string)esiSlot.Item))
                {
                    string imagePath = Path.GetDirectoryName(m_parent.Template.FullFileName) + Path.DirectorySeparatorChar + (string)esiSlot.Item;

                    if (File.Exists(imagePath))
                        { return imagePath; }
                    else
                        { return null; }
                }
                return null;
            }
        }

        /// <summary>
        /// gets the slot instances (template specific)
        /// </summary>
        internal int MinInstances
        {
            // Parsed directly from the template slot; no fallback value is applied here.
            get { return Utils.FromHexDec(this.GetESISlot().MinInstances); }
        }

        /// <summary>
        /// gets the slot instances (template specific)
        /// </summary>
        internal int MaxInstances
        {
            get { return Utils.FromHexDec(this.GetESISlot().MaxInstances); }
        }

        /// <summary>
        /// This and the three increment properties below use the slot's own value when present and
        /// otherwise fall back to the device-wide value on the template's Slots element before
        /// parsing.
        /// </summary>
        internal int SlotPdoIncrement
        {
            get
            {
                string spi = GetESISlot().SlotPdoIncrement;
                if (string.IsNullOrEmpty(spi))
                    { spi = m_parent.Template.ESIDevice.Slots.SlotPdoIncrement; }

                return Utils.FromHexDec(spi);
            }
        }

        internal int SlotGroupPdoIncrement
        {
            get
            {
                string spi = GetESISlot().SlotGroupPdoIncrement;
                if (string.IsNullOrEmpty(spi))
                    { spi = m_parent.Template.ESIDevice.Slots.SlotGroupPdoIncrement; }
                return Utils.FromHexDec(spi);
            }
        }

        internal int SlotIndexIncrement
        {
            get
            {
                string spi = GetESISlot().SlotIndexIncrement;
                if (string.IsNullOrEmpty(spi))
                    { spi = m_parent.Template.ESIDevice.Slots.SlotIndexIncrement; }

                return Utils.FromHexDec(spi);
            }
        }

        internal int SlotGroupIndexIncrement
        {
            get
            {
                string spi = GetESISlot().SlotGroupIndexIncrement;
                if (string.IsNullOrEmpty(spi))
                    { spi = m_parent.Template.ESIDevice.Slots.SlotGroupIndexIncrement; }

                return Utils.FromHexDec(spi);
            }
        }

        /// <summary>
        /// No effect while the slave has no master or the master has no project, so detached slaves
        /// can be edited without a project.
        /// </summary>
        internal void SetModifiedFlag()
        {
            ECATMaster master = m_parent.Master;

            if (master != null && master.Project != null)
                { master.Project.ModifiedFlag = true; }
        }

        /// <summary>
        /// An out-of-range m_esiSlotIdx throws IndexOutOfRangeException from the array access.
        /// </summary>
        internal ESIFile.SlotType GetESISlot()
        {
            ESIFile.SlotType[] esiSlots = m_parent.Template.GetESISlots();

            System.Diagnostics.Trace.Assert(esiSlots != null);

            return esiSlots[m_esiSlotIdx];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed;
        /// AssignedModuleIdent passes explicit names instead.
        /// </summary>
        void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// Compares with Object.Equals; an equal value returns false without notifying or touching
        /// the modified flag, and a change returns true after both.
        /// </summary>
        bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            if (Object.Equals(storage, value))
                { return false; }

            storage = value;
            NotifyPropertyChanged(propertyName);
            SetModifiedFlag();

            return true;
        }
    }
}
