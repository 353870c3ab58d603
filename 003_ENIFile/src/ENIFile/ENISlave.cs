namespace ENIFile {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveProcessDataSend {
        
        private int bitStartField;
        
        private int bitLengthField;

        /// <remarks/>
        public int BitStart {
            get {
                return this.bitStartField;
            }
            set {
                this.bitStartField = value;
            }
        }
        
        /// <remarks/>
        public int BitLength {
            get {
                return this.bitLengthField;
            }
            set {
                this.bitLengthField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveProcessDataRecv {
        
        private int bitStartField;
        
        private int bitLengthField;

        /// <remarks/>
        public int BitStart {
            get {
                return this.bitStartField;
            }
            set {
                this.bitStartField = value;
            }
        }
        
        /// <remarks/>
        public int BitLength {
            get {
                return this.bitLengthField;
            }
            set {
                this.bitLengthField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    public enum ItemsChoiceType1 {
        
        /// <remarks/>
        RxPdo,
        
        /// <remarks/>
        TxPdo,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum SyncManagerSettingsType {
        
        /// <remarks/>
        Outputs,
        
        /// <remarks/>
        Inputs,
        
        /// <remarks/>
        MBoxOut,
        
        /// <remarks/>
        MBoxIn,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NameType {
        
        private string lcIdField;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LcId {
            get {
                return this.lcIdField;
            }
            set {
                this.lcIdField = value;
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
    public partial class EntryType {
        
        private EntryTypeIndex indexField;
        
        private string subIndexField;
        
        private int bitLenField;
        
        private NameType[] nameField;
        
        private NameType[] commentField;
        
        private string dataTypeField;

        /// <remarks/>
        public EntryTypeIndex Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public string SubIndex {
            get {
                return this.subIndexField;
            }
            set {
                this.subIndexField = value;
            }
        }
        
        /// <remarks/>
        public int BitLen {
            get {
                return this.bitLenField;
            }
            set {
                this.bitLenField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public NameType[] Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <remarks/>
        public string DataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EntryTypeIndex {
        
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
    public partial class EtherCATConfigConfigSlaveMailbox {
        
        private EtherCATConfigConfigSlaveMailboxSend sendField;
        
        private EtherCATConfigConfigSlaveMailboxRecv recvField;
        
        private string[] protocolField;
        
        private EtherCATConfigConfigSlaveMailboxCoE coEField;
        
        private bool dataLinkLayerField;

        /// <remarks/>
        public EtherCATConfigConfigSlaveMailboxSend Send {
            get {
                return this.sendField;
            }
            set {
                this.sendField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveMailboxRecv Recv {
            get {
                return this.recvField;
            }
            set {
                this.recvField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Protocol")]
        public string[] Protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveMailboxCoE CoE {
            get {
                return this.coEField;
            }
            set {
                this.coEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool DataLinkLayer {
            get {
                return this.dataLinkLayerField;
            }
            set {
                this.dataLinkLayerField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlaveMailbox() {
            this.DataLinkLayer = false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveMailboxSend {
        
        private int startField;
        
        private int lengthField;

        /// <remarks/>
        public int Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        /// <remarks/>
        public int Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveMailboxRecv {
        
        private int startField;
        
        private int lengthField;
        
        private int statusBitAddrField;
        
        private bool statusBitAddrFieldSpecified;

        /// <remarks/>
        public int Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        /// <remarks/>
        public int Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        public int StatusBitAddr {
            get {
                return this.statusBitAddrField;
            }
            set {
                this.statusBitAddrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusBitAddrSpecified {
            get {
                return this.statusBitAddrFieldSpecified;
            }
            set {
                this.statusBitAddrFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveMailboxCoE {
        
        private EtherCATConfigConfigSlaveMailboxCoEInitCmd[] initCmdsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("InitCmd", IsNullable=false)]
        public EtherCATConfigConfigSlaveMailboxCoEInitCmd[] InitCmds {
            get {
                return this.initCmdsField;
            }
            set {
                this.initCmdsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveMailboxCoEInitCmd {
        
        private TransitionType[] transitionField;
        
        private string commentField;
        
        private int timeoutField;
        
        private int ccsField;
        
        private int indexField;
        
        private int subIndexField;
        
        private byte[] dataField;
        
        private bool completeAccessField;
        
        private bool completeAccessFieldSpecified;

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
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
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
        public int Ccs {
            get {
                return this.ccsField;
            }
            set {
                this.ccsField = value;
            }
        }
        
        /// <remarks/>
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public int SubIndex {
            get {
                return this.subIndexField;
            }
            set {
                this.subIndexField = value;
            }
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CompleteAccess {
            get {
                return this.completeAccessField;
            }
            set {
                this.completeAccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CompleteAccessSpecified {
            get {
                return this.completeAccessFieldSpecified;
            }
            set {
                this.completeAccessFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlavePreviousPort {
        
        private string portField;
        
        private int physAddrField;
        
        private bool selectedField;

        /// <remarks/>
        public string Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigSlavePreviousPort() {
            this.Selected = false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveHotConnect {
        
        private string groupNameField;
        
        private int groupMemberCntField;
        
        private ECatCmdType[] identifyCmdField;

        /// <remarks/>
        public string GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        /// <remarks/>
        public int GroupMemberCnt {
            get {
                return this.groupMemberCntField;
            }
            set {
                this.groupMemberCntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IdentifyCmd")]
        public ECatCmdType[] IdentifyCmd {
            get {
                return this.identifyCmdField;
            }
            set {
                this.identifyCmdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigSlaveDC {
        
        private bool potentialReferenceClockField;
        
        private bool referenceClockField;
        
        private bool referenceClockFieldSpecified;
        
        private int cycleTime0Field;
        
        private bool cycleTime0FieldSpecified;
        
        private int cycleTime1Field;
        
        private bool cycleTime1FieldSpecified;
        
        private int shiftTimeField;
        
        private bool shiftTimeFieldSpecified;

        /// <remarks/>
        public bool PotentialReferenceClock {
            get {
                return this.potentialReferenceClockField;
            }
            set {
                this.potentialReferenceClockField = value;
            }
        }
        
        /// <remarks/>
        public bool ReferenceClock {
            get {
                return this.referenceClockField;
            }
            set {
                this.referenceClockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceClockSpecified {
            get {
                return this.referenceClockFieldSpecified;
            }
            set {
                this.referenceClockFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int CycleTime0 {
            get {
                return this.cycleTime0Field;
            }
            set {
                this.cycleTime0Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CycleTime0Specified {
            get {
                return this.cycleTime0FieldSpecified;
            }
            set {
                this.cycleTime0FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int CycleTime1 {
            get {
                return this.cycleTime1Field;
            }
            set {
                this.cycleTime1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CycleTime1Specified {
            get {
                return this.cycleTime1FieldSpecified;
            }
            set {
                this.cycleTime1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ShiftTime {
            get {
                return this.shiftTimeField;
            }
            set {
                this.shiftTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShiftTimeSpecified {
            get {
                return this.shiftTimeFieldSpecified;
            }
            set {
                this.shiftTimeFieldSpecified = value;
            }
        }
    }
}
