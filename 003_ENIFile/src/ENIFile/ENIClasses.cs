namespace ENIFile {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PdoType {
        
        private PdoTypeIndex indexField;
        
        private NameType[] nameField;
        
        private PdoTypeExclude[] excludeField;
        
        private PdoTypeEntry[] entryField;
        
        private bool fixedField;
        
        private bool fixedFieldSpecified;
        
        private bool mandatoryField;
        
        private bool mandatoryFieldSpecified;
        
        private bool virtualField;
        
        private bool virtualFieldSpecified;
        
        private int smField;
        
        private bool smFieldSpecified;
        
        private int suField;
        
        private bool suFieldSpecified;
        
        private int pdoOrderField;
        
        private bool pdoOrderFieldSpecified;
        
        private int oSFacField;
        
        private bool oSFacFieldSpecified;
        
        private int oSMinField;
        
        private bool oSMinFieldSpecified;
        
        private int oSMaxField;
        
        private bool oSMaxFieldSpecified;
        
        private int oSIndexIncField;
        
        private bool oSIndexIncFieldSpecified;
        
        private bool overwrittenByModuleField;
        
        private bool overwrittenByModuleFieldSpecified;

        /// <remarks/>
        public PdoTypeIndex Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public NameType[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Exclude")]
        public PdoTypeExclude[] Exclude {
            get {
                return this.excludeField;
            }
            set {
                this.excludeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Entry")]
        public PdoTypeEntry[] Entry {
            get {
                return this.entryField;
            }
            set {
                this.entryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Fixed {
            get {
                return this.fixedField;
            }
            set {
                this.fixedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedSpecified {
            get {
                return this.fixedFieldSpecified;
            }
            set {
                this.fixedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Mandatory {
            get {
                return this.mandatoryField;
            }
            set {
                this.mandatoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MandatorySpecified {
            get {
                return this.mandatoryFieldSpecified;
            }
            set {
                this.mandatoryFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Virtual {
            get {
                return this.virtualField;
            }
            set {
                this.virtualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VirtualSpecified {
            get {
                return this.virtualFieldSpecified;
            }
            set {
                this.virtualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Sm {
            get {
                return this.smField;
            }
            set {
                this.smField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmSpecified {
            get {
                return this.smFieldSpecified;
            }
            set {
                this.smFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Su {
            get {
                return this.suField;
            }
            set {
                this.suField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SuSpecified {
            get {
                return this.suFieldSpecified;
            }
            set {
                this.suFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PdoOrder {
            get {
                return this.pdoOrderField;
            }
            set {
                this.pdoOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PdoOrderSpecified {
            get {
                return this.pdoOrderFieldSpecified;
            }
            set {
                this.pdoOrderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OSFac {
            get {
                return this.oSFacField;
            }
            set {
                this.oSFacField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OSFacSpecified {
            get {
                return this.oSFacFieldSpecified;
            }
            set {
                this.oSFacFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OSMin {
            get {
                return this.oSMinField;
            }
            set {
                this.oSMinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OSMinSpecified {
            get {
                return this.oSMinFieldSpecified;
            }
            set {
                this.oSMinFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OSMax {
            get {
                return this.oSMaxField;
            }
            set {
                this.oSMaxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OSMaxSpecified {
            get {
                return this.oSMaxFieldSpecified;
            }
            set {
                this.oSMaxFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OSIndexInc {
            get {
                return this.oSIndexIncField;
            }
            set {
                this.oSIndexIncField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OSIndexIncSpecified {
            get {
                return this.oSIndexIncFieldSpecified;
            }
            set {
                this.oSIndexIncFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OverwrittenByModule {
            get {
                return this.overwrittenByModuleField;
            }
            set {
                this.overwrittenByModuleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OverwrittenByModuleSpecified {
            get {
                return this.overwrittenByModuleFieldSpecified;
            }
            set {
                this.overwrittenByModuleFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PdoTypeIndex {
        
        private bool dependOnSlotField;
        
        private bool dependOnSlotFieldSpecified;
        
        private bool dependOnSlotGroupField;
        
        private bool dependOnSlotGroupFieldSpecified;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DependOnSlot {
            get {
                return this.dependOnSlotField;
            }
            set {
                this.dependOnSlotField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DependOnSlotSpecified {
            get {
                return this.dependOnSlotFieldSpecified;
            }
            set {
                this.dependOnSlotFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DependOnSlotGroup {
            get {
                return this.dependOnSlotGroupField;
            }
            set {
                this.dependOnSlotGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DependOnSlotGroupSpecified {
            get {
                return this.dependOnSlotGroupFieldSpecified;
            }
            set {
                this.dependOnSlotGroupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PdoTypeExclude {
        
        private bool dependOnSlotField;
        
        private bool dependOnSlotFieldSpecified;
        
        private bool dependOnSlotGroupField;
        
        private bool dependOnSlotGroupFieldSpecified;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DependOnSlot {
            get {
                return this.dependOnSlotField;
            }
            set {
                this.dependOnSlotField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DependOnSlotSpecified {
            get {
                return this.dependOnSlotFieldSpecified;
            }
            set {
                this.dependOnSlotFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DependOnSlotGroup {
            get {
                return this.dependOnSlotGroupField;
            }
            set {
                this.dependOnSlotGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DependOnSlotGroupSpecified {
            get {
                return this.dependOnSlotGroupFieldSpecified;
            }
            set {
                this.dependOnSlotGroupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PdoTypeEntry : EntryType {
        
        private bool fixedField;
        
        private bool fixedFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Fixed {
            get {
                return this.fixedField;
            }
            set {
                this.fixedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedSpecified {
            get {
                return this.fixedFieldSpecified;
            }
            set {
                this.fixedFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SyncManagerSettings {
        
        private SyncManagerSettingsType typeField;
        
        private int minSizeField;
        
        private bool minSizeFieldSpecified;
        
        private int maxSizeField;
        
        private bool maxSizeFieldSpecified;
        
        private int defaultSizeField;
        
        private bool defaultSizeFieldSpecified;
        
        private int startAddressField;
        
        private int controlByteField;
        
        private int enableField;
        
        private bool virtualField;
        
        private bool virtualFieldSpecified;
        
        private int watchdogField;
        
        private bool watchdogFieldSpecified;
        
        private int[] pdoField;

        /// <remarks/>
        public SyncManagerSettingsType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public int MinSize {
            get {
                return this.minSizeField;
            }
            set {
                this.minSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinSizeSpecified {
            get {
                return this.minSizeFieldSpecified;
            }
            set {
                this.minSizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int MaxSize {
            get {
                return this.maxSizeField;
            }
            set {
                this.maxSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxSizeSpecified {
            get {
                return this.maxSizeFieldSpecified;
            }
            set {
                this.maxSizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int DefaultSize {
            get {
                return this.defaultSizeField;
            }
            set {
                this.defaultSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultSizeSpecified {
            get {
                return this.defaultSizeFieldSpecified;
            }
            set {
                this.defaultSizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int StartAddress {
            get {
                return this.startAddressField;
            }
            set {
                this.startAddressField = value;
            }
        }
        
        /// <remarks/>
        public int ControlByte {
            get {
                return this.controlByteField;
            }
            set {
                this.controlByteField = value;
            }
        }
        
        /// <remarks/>
        public int Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        /// <remarks/>
        public bool Virtual {
            get {
                return this.virtualField;
            }
            set {
                this.virtualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VirtualSpecified {
            get {
                return this.virtualFieldSpecified;
            }
            set {
                this.virtualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Watchdog {
            get {
                return this.watchdogField;
            }
            set {
                this.watchdogField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WatchdogSpecified {
            get {
                return this.watchdogFieldSpecified;
            }
            set {
                this.watchdogFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Pdo")]
        public int[] Pdo {
            get {
                return this.pdoField;
            }
            set {
                this.pdoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ECatCmdType {
        
        private TransitionType[] transitionField;
        
        private bool beforeSlaveField;
        
        private bool beforeSlaveFieldSpecified;
        
        private string commentField;
        
        private ECatCmdTypeRequires requiresField;
        
        private bool requiresFieldSpecified;
        
        private int cmdField;
        
        private int[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        private object itemField;
        
        private int cntField;
        
        private bool cntFieldSpecified;
        
        private int retriesField;
        
        private bool retriesFieldSpecified;
        
        private object item1Field;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Transition")]
        public TransitionType[] Transition {
            get {
                return this.transitionField;
            }
            set {
                this.transitionField = value;
            }
        }
        
        /// <remarks/>
        public bool BeforeSlave {
            get {
                return this.beforeSlaveField;
            }
            set {
                this.beforeSlaveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeforeSlaveSpecified {
            get {
                return this.beforeSlaveFieldSpecified;
            }
            set {
                this.beforeSlaveFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <remarks/>
        public ECatCmdTypeRequires Requires {
            get {
                return this.requiresField;
            }
            set {
                this.requiresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequiresSpecified {
            get {
                return this.requiresFieldSpecified;
            }
            set {
                this.requiresFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Cmd {
            get {
                return this.cmdField;
            }
            set {
                this.cmdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Addr", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("Ado", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("Adp", typeof(int))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public int[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Data", typeof(byte[]), DataType="hexBinary")]
        [System.Xml.Serialization.XmlElementAttribute("DataLength", typeof(int))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public int Cnt {
            get {
                return this.cntField;
            }
            set {
                this.cntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CntSpecified {
            get {
                return this.cntFieldSpecified;
            }
            set {
                this.cntFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Retries {
            get {
                return this.retriesField;
            }
            set {
                this.retriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RetriesSpecified {
            get {
                return this.retriesFieldSpecified;
            }
            set {
                this.retriesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Timeout", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("Validate", typeof(ECatCmdTypeValidate))]
        public object Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }

        private ECatCmdType()
        {
        }

        public ECatCmdType(TransitionType[] trans, string comment, int cmd, int ado, int retries, object dataOrDatalength)
        {
            this.Transition = trans;
            this.BeforeSlave = true;
            this.BeforeSlaveSpecified = true;
            this.Comment = comment;
            this.Requires = ECatCmdTypeRequires.cycle;
            this.RequiresSpecified = true;
            this.Cmd = cmd;
            this.ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Adp, ItemsChoiceType.Ado };
            this.Items = new int[] { 0, ado };
            this.Item = dataOrDatalength;
            this.Retries = retries;
            this.RetriesSpecified = true;
        }

        public ECatCmdType(TransitionType[] trans, string comment, int cmd, ushort adp, int ado, int? cnt, int retries, object dataOrDatalength, byte[] validateData = null, byte[] validateDataMask = null, int timeout = 0, ECatCmdTypeRequires? requires = ECatCmdTypeRequires.cycle, ECatCmdTypeValidateType validateType = ECatCmdTypeValidateType.EQ)
        {
            this.Transition = trans;
            this.Comment = comment;
            if (requires.HasValue) {
                this.Requires = requires.Value;
                this.RequiresSpecified = true;
            }
            this.Cmd = cmd;
            this.ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Adp, ItemsChoiceType.Ado };
            this.Items = new int[] { adp, ado };
            this.Item = dataOrDatalength; // specify data or data length
            this.Retries = retries;
            this.RetriesSpecified = true;
            if (cnt.HasValue) {
                this.Cnt = cnt.Value;
                this.CntSpecified = true;
            }
            if (validateData != null) {
                this.Item1 = new ECatCmdTypeValidate(validateData, validateDataMask, timeout, validateType);
            }
            else if (timeout != 0) {
                this.Item1 = timeout;
            }
        }

        public int? Adp
        {
            get {
                for (int i = 0; i < ItemsElementName.Length; ++i)
                {
                    if (ItemsElementName[i].Equals(ItemsChoiceType.Adp)) return Items[i];
                }
                return null;
            }
        }

        public int? Ado
        {
            get
            {
                for (int i = 0; i < ItemsElementName.Length; ++i)
                {
                    if (ItemsElementName[i].Equals(ItemsChoiceType.Ado)) return Items[i];
                }
                return null;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ECatCmdTypeValidate {
        
        private byte[] dataField;

        private byte[] dataMaskField;
        
        private int timeoutField;
        
        private ECatCmdTypeValidateType typeField;
        
        private bool signedField;

        public ECatCmdTypeValidate()
        {
            typeField = ECatCmdTypeValidateType.EQ;
            signedField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] DataMask {
            get {
                return this.dataMaskField;
            }
            set {
                this.dataMaskField = value;
            }
        }

        /// <remarks/>
        public int Timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ECatCmdTypeValidateType.EQ)]
        public ECatCmdTypeValidateType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Signed {
            get {
                return this.signedField;
            }
            set {
                this.signedField = value;
            }
        }

        public ECatCmdTypeValidate(byte[] data, byte[] dataMask, int timeout, ECatCmdTypeValidateType validateType)
        {
            this.Data = data;
            this.DataMask = dataMask;
            this.Timeout = timeout;
            this.typeField = validateType;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigMasterMailboxStates {
        
        private int startAddrField;
        
        private int countField;

        /// <remarks/>
        public int StartAddr {
            get {
                return this.startAddrField;
            }
            set {
                this.startAddrField = value;
            }
        }
        
        /// <remarks/>
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigMasterEoE {
        
        private int maxPortsField;
        
        private int maxFramesField;
        
        private int maxMACsField;

        /// <remarks/>
        public int MaxPorts {
            get {
                return this.maxPortsField;
            }
            set {
                this.maxPortsField = value;
            }
        }
        
        /// <remarks/>
        public int MaxFrames {
            get {
                return this.maxFramesField;
            }
            set {
                this.maxFramesField = value;
            }
        }
        
        /// <remarks/>
        public int MaxMACs {
            get {
                return this.maxMACsField;
            }
            set {
                this.maxMACsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlave {
        
        private EtherCATConfigConfigSlaveInfo infoField;
        
        private EtherCATConfigConfigSlaveProcessData processDataField;
        
        private EtherCATConfigConfigSlaveMailbox mailboxField;
        
        private ECatCmdType[] initCmdsField;
        
        private EtherCATConfigConfigSlavePreviousPort[] previousPortField;
        
        private EtherCATConfigConfigSlaveHotConnect hotConnectField;
        
        private EtherCATConfigConfigSlaveDC dcField;

        /// <remarks/>
        public EtherCATConfigConfigSlaveInfo Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveProcessData ProcessData {
            get {
                return this.processDataField;
            }
            set {
                this.processDataField = value;
            }
        }

        /// <remarks/>
        public EtherCATConfigConfigSlaveMailbox Mailbox {
            get {
                return this.mailboxField;
            }
            set {
                this.mailboxField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("InitCmd", IsNullable=false)]
        public ECatCmdType[] InitCmds {
            get {
                return this.initCmdsField;
            }
            set {
                this.initCmdsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousPort")]
        public EtherCATConfigConfigSlavePreviousPort[] PreviousPort {
            get {
                return this.previousPortField;
            }
            set {
                this.previousPortField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveHotConnect HotConnect {
            get {
                return this.hotConnectField;
            }
            set {
                this.hotConnectField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveDC DC {
            get {
                return this.dcField;
            }
            set {
                this.dcField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveInfo {
        
        private string nameField;
        
        private int physAddrField;
        
        private int autoIncAddrField;
        
        private EtherCATConfigConfigSlaveInfoIdentification identificationField;
        
        private string physicsField;
        
        private int vendorIdField;
        
        private int productCodeField;
        
        private int revisionNoField;
        
        private int serialNoField;
        
        private string productRevisionField;

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int PhysAddr {
            get {
                return this.physAddrField;
            }
            set {
                this.physAddrField = value;
            }
        }
        
        /// <remarks/>
        public int AutoIncAddr {
            get {
                return this.autoIncAddrField;
            }
            set {
                this.autoIncAddrField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveInfoIdentification Identification {
            get {
                return this.identificationField;
            }
            set {
                this.identificationField = value;
            }
        }
        
        /// <remarks/>
        public string Physics {
            get {
                return this.physicsField;
            }
            set {
                this.physicsField = value;
            }
        }
        
        /// <remarks/>
        public int VendorId {
            get {
                return this.vendorIdField;
            }
            set {
                this.vendorIdField = value;
            }
        }
        
        /// <remarks/>
        public int ProductCode {
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
            }
        }
        
        /// <remarks/>
        public int RevisionNo {
            get {
                return this.revisionNoField;
            }
            set {
                this.revisionNoField = value;
            }
        }
        
        /// <remarks/>
        public int SerialNo {
            get {
                return this.serialNoField;
            }
            set {
                this.serialNoField = value;
            }
        }
        
        /// <remarks/>
        public string ProductRevision {
            get {
                return this.productRevisionField;
            }
            set {
                this.productRevisionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveInfoIdentification {
        
        private string adoField;
        
        private string valueField;

        /// <remarks/>
        public string Ado {
            get {
                return this.adoField;
            }
            set {
                this.adoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveProcessData {
        
        private EtherCATConfigConfigSlaveProcessDataSend[] sendField;
        
        private EtherCATConfigConfigSlaveProcessDataRecv[] recvField;
        
        private SyncManagerSettings sm0Field;
        
        private SyncManagerSettings sm1Field;
        
        private SyncManagerSettings sm2Field;
        
        private SyncManagerSettings sm3Field;
        
        private SyncManagerSettings sm4Field;
        
        private SyncManagerSettings sm5Field;
        
        private SyncManagerSettings sm6Field;
        
        private SyncManagerSettings sm7Field;
        
        private SyncManagerSettings sm8Field;
        
        private SyncManagerSettings sm9Field;
        
        private SyncManagerSettings sm10Field;
        
        private SyncManagerSettings sm11Field;
        
        private SyncManagerSettings sm12Field;
        
        private SyncManagerSettings sm13Field;
        
        private SyncManagerSettings sm14Field;
        
        private SyncManagerSettings sm15Field;
        
        private PdoType[] itemsField;
        
        private ItemsChoiceType1[] itemsElementNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Send")]
        public EtherCATConfigConfigSlaveProcessDataSend[] Send {
            get {
                return this.sendField;
            }
            set {
                this.sendField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Recv")]
        public EtherCATConfigConfigSlaveProcessDataRecv[] Recv {
            get {
                return this.recvField;
            }
            set {
                this.recvField = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm0 {
            get {
                return this.sm0Field;
            }
            set {
                this.sm0Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm1 {
            get {
                return this.sm1Field;
            }
            set {
                this.sm1Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm2 {
            get {
                return this.sm2Field;
            }
            set {
                this.sm2Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm3 {
            get {
                return this.sm3Field;
            }
            set {
                this.sm3Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm4 {
            get {
                return this.sm4Field;
            }
            set {
                this.sm4Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm5 {
            get {
                return this.sm5Field;
            }
            set {
                this.sm5Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm6 {
            get {
                return this.sm6Field;
            }
            set {
                this.sm6Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm7 {
            get {
                return this.sm7Field;
            }
            set {
                this.sm7Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm8 {
            get {
                return this.sm8Field;
            }
            set {
                this.sm8Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm9 {
            get {
                return this.sm9Field;
            }
            set {
                this.sm9Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm10 {
            get {
                return this.sm10Field;
            }
            set {
                this.sm10Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm11 {
            get {
                return this.sm11Field;
            }
            set {
                this.sm11Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm12 {
            get {
                return this.sm12Field;
            }
            set {
                this.sm12Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm13 {
            get {
                return this.sm13Field;
            }
            set {
                this.sm13Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm14 {
            get {
                return this.sm14Field;
            }
            set {
                this.sm14Field = value;
            }
        }
        
        /// <remarks/>
        public SyncManagerSettings Sm15 {
            get {
                return this.sm15Field;
            }
            set {
                this.sm15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RxPdo", typeof(PdoType))]
        [System.Xml.Serialization.XmlElementAttribute("TxPdo", typeof(PdoType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public PdoType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        public int TotSendBitLength
        {
            get
            {
                if (sendField == null) return 0;
                int ret = 0;
                foreach (EtherCATConfigConfigSlaveProcessDataSend send in sendField)
                {
                    ret += (int) send.BitLength;
                }
                return ret;
            }
        }

        public int TotRecvBitLength
        {
            get
            {
                if (recvField == null) return 0;
                int ret = 0;
                foreach (EtherCATConfigConfigSlaveProcessDataRecv recv in recvField)
                {
                    ret += (int)recv.BitLength;
                }
                return ret;
            }
        }
    }
}
