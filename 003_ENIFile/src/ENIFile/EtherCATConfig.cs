namespace ENIFile {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class EtherCATConfig {
        
        private EtherCATConfigConfig configField;
        
        private string versionField;

        /// <remarks/>
        public EtherCATConfigConfig Config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfig {
        
        private EtherCATConfigConfigMaster masterField;
        
        private EtherCATConfigConfigSlave[] slaveField;
        
        private EtherCATConfigConfigCyclic[] cyclicField;
        
        private EtherCATConfigConfigProcessImage processImageField;

        /// <remarks/>
        public EtherCATConfigConfigMaster Master {
            get {
                return this.masterField;
            }
            set {
                this.masterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Slave")]
        public EtherCATConfigConfigSlave[] Slave {
            get {
                return this.slaveField;
            }
            set {
                this.slaveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Cyclic")]
        public EtherCATConfigConfigCyclic[] Cyclic {
            get {
                return this.cyclicField;
            }
            set {
                this.cyclicField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigProcessImage ProcessImage {
            get {
                return this.processImageField;
            }
            set {
                this.processImageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigMaster {
        
        private EtherCATConfigConfigMasterInfo infoField;
        
        private EtherCATConfigConfigMasterMailboxStates mailboxStatesField;
        
        private EtherCATConfigConfigMasterEoE eoEField;
        
        private ECatCmdType[] initCmdsField;

        /// <remarks/>
        public EtherCATConfigConfigMasterInfo Info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigMasterMailboxStates MailboxStates {
            get {
                return this.mailboxStatesField;
            }
            set {
                this.mailboxStatesField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigMasterEoE EoE {
            get {
                return this.eoEField;
            }
            set {
                this.eoEField = value;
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigMasterInfo {
        
        private string nameField;
        
        private byte[] destinationField;
        
        private byte[] sourceField;
        
        private byte[] etherTypeField;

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
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] Destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
        public byte[] EtherType {
            get {
                return this.etherTypeField;
            }
            set {
                this.etherTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigCyclic {
        
        private int cycleTimeField;
        
        private bool cycleTimeFieldSpecified;
        
        private int priorityField;
        
        private bool priorityFieldSpecified;
        
        private string taskIdField;
        
        private EtherCATConfigConfigCyclicFrame[] frameField;

        /// <remarks/>
        public int CycleTime {
            get {
                return this.cycleTimeField;
            }
            set {
                this.cycleTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CycleTimeSpecified {
            get {
                return this.cycleTimeFieldSpecified;
            }
            set {
                this.cycleTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrioritySpecified {
            get {
                return this.priorityFieldSpecified;
            }
            set {
                this.priorityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TaskId {
            get {
                return this.taskIdField;
            }
            set {
                this.taskIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Frame")]
        public EtherCATConfigConfigCyclicFrame[] Frame {
            get {
                return this.frameField;
            }
            set {
                this.frameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigCyclicFrame {
        
        private EtherCATConfigConfigCyclicFrameCmd[] cmdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Cmd")]
        public EtherCATConfigConfigCyclicFrameCmd[] Cmd {
            get {
                return this.cmdField;
            }
            set {
                this.cmdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigCyclicFrameCmd {
        
        private EtherCATConfigConfigCyclicFrameCmdState[] stateField;
        
        private string commentField;
        
        private int cmdField;
        
        private int[] itemsField;
        
        private ItemsChoiceType2[] itemsElementNameField;
        
        private object itemField;
        
        private int cntField;
        
        private bool cntFieldSpecified;
        
        private int inputOffsField;
        
        private int outputOffsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("State")]
        public EtherCATConfigConfigCyclicFrameCmdState[] State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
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
        public ItemsChoiceType2[] ItemsElementName {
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
        public int InputOffs {
            get {
                return this.inputOffsField;
            }
            set {
                this.inputOffsField = value;
            }
        }
        
        /// <remarks/>
        public int OutputOffs {
            get {
                return this.outputOffsField;
            }
            set {
                this.outputOffsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum EtherCATConfigConfigCyclicFrameCmdState {
        
        /// <remarks/>
        INIT,
        
        /// <remarks/>
        PREOP,
        
        /// <remarks/>
        SAFEOP,
        
        /// <remarks/>
        OP,
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        AddWkc,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    public enum ItemsChoiceType2 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Adp")]
        AutoIncrementAddress,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ado")]
        PositionAddress,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Addr")]
        LogicalMemoryAddress,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        Addr,
        
        /// <remarks/>
        Ado,
        
        /// <remarks/>
        Adp,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ECatCmdTypeRequires {
        
        /// <remarks/>
        frame,
        
        /// <remarks/>
        cycle,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ECatCmdTypeValidateType {
        
        /// <remarks/>
        EQ,
        
        /// <remarks/>
        NE,
        
        /// <remarks/>
        LT,
        
        /// <remarks/>
        LE,
        
        /// <remarks/>
        GT,
        
        /// <remarks/>
        GE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    public enum TransitionType {
        
        /// <remarks/>
        IP,
        
        /// <remarks/>
        PS,
        
        /// <remarks/>
        PI,
        
        /// <remarks/>
        SP,
        
        /// <remarks/>
        SO,
        
        /// <remarks/>
        SI,
        
        /// <remarks/>
        OS,
        
        /// <remarks/>
        OP,
        
        /// <remarks/>
        OI,
        
        /// <remarks/>
        IB,
        
        /// <remarks/>
        BI,
        
        /// <remarks/>
        II,
        
        /// <remarks/>
        PP,
        
        /// <remarks/>
        SS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigProcessImage {
        
        private EtherCATConfigConfigProcessImageInputs inputsField;
        
        private EtherCATConfigConfigProcessImageOutputs outputsField;

        /// <remarks/>
        public EtherCATConfigConfigProcessImageInputs Inputs {
            get {
                return this.inputsField;
            }
            set {
                this.inputsField = value;
            }
        }
        
        /// <remarks/>
        public EtherCATConfigConfigProcessImageOutputs Outputs {
            get {
                return this.outputsField;
            }
            set {
                this.outputsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigProcessImageInputs {
        
        private int byteSizeField;
        
        private VariableType[] variableField;

        /// <remarks/>
        public int ByteSize {
            get {
                return this.byteSizeField;
            }
            set {
                this.byteSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Variable")]
        public VariableType[] Variable {
            get {
                return this.variableField;
            }
            set {
                this.variableField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class EtherCATConfigConfigProcessImageOutputs {
        
        private int byteSizeField;
        
        private VariableType[] variableField;

        /// <remarks/>
        public int ByteSize {
            get {
                return this.byteSizeField;
            }
            set {
                this.byteSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Variable")]
        public VariableType[] Variable {
            get {
                return this.variableField;
            }
            set {
                this.variableField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VariableType {
        
        private string nameField;
        
        private string commentField;
        
        private string dataTypeField;
        
        private int bitSizeField;
        
        private int bitOffsField;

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
        public string Comment {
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
        
        /// <remarks/>
        public int BitSize {
            get {
                return this.bitSizeField;
            }
            set {
                this.bitSizeField = value;
            }
        }
        
        /// <remarks/>
        public int BitOffs {
            get {
                return this.bitOffsField;
            }
            set {
                this.bitOffsField = value;
            }
        }
    }
}
