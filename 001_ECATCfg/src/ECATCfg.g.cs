namespace ECATCfg {
    
    
    /// <summary>
    /// Ein assignable Objekt innerhalb von <see cref="T:ECATCfg.ECATRawCmd"/>.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.Runtime.InteropServices.ProgIdAttribute("ECATCfg.ECATAssignableObject")]
    [System.Runtime.InteropServices.GuidAttribute("4E91E25B-920E-4B89-A564-1B5001A6ED79")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ECATRawCmdAssignableObj : IAssignableObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Parent")]
        private ECATRawCmd m_parent;

        [System.Runtime.Serialization.DataMemberAttribute(Name="Name")]
        private string m_name;

        [System.Runtime.Serialization.DataMemberAttribute(Name="IsInput")]
        private bool m_isInput;

        [System.Runtime.Serialization.DataMemberAttribute(Name="PLCVariable")]
        private string m_PLCVariable;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="PLCVariableInfo")]
        private string m_PLCVariableInfo;
        
        internal ECATRawCmdAssignableObj(ECATRawCmd parent,
                                         string name,
                                         bool isInput) {
            m_parent = parent;
            m_name = name;
            m_isInput = isInput;                
        }
        
        private ECATRawCmdAssignableObj(ECATRawCmd parent, ECATRawCmdAssignableObj src) {
            if ((src == null)) {
                throw new  System.ArgumentNullException("src");
            }
            m_parent = parent;
            m_name = src.m_name;
            m_isInput = src.m_isInput;
        }
        
        /// <summary>
        /// Erzeugt eine Kopie des assignable Objektes. Im Gegensatz zu einem
        /// "normalen" Field wird der Elternbezug überschrieben.
        /// </summary>
        /// <param name="parent">Neuer Parent</param>
        /// <returns>Kopie des Assignable Objekts</returns>
        public virtual ECATRawCmdAssignableObj Clone(ECATRawCmd parent) {
            return new ECATRawCmdAssignableObj(parent, this);
        }
        
        /// <summary>
        /// Name des Objekts.
        /// </summary>
        public string Name {
            get {
                return this.m_name;
            }
        }
        
        /// <summary>
        /// Eingang oder Ausgang
        /// true: Eingang
        /// false: Ausgang
        /// </summary>
        public bool IsInput {
            get {
                return this.m_isInput;
            }
        }

        /// <summary>
        /// Die Länge des Objekts in Bits. Dies entspricht der Länge des Parent-Objekts.
        /// </summary>
        public int BitLen {
            get {
                return this.m_parent.BitLen;
            }
        }
        
        /// <summary>
        /// Der IEC-Datentyp. Ist vererbt vom Parent-Objekt. 
        /// </summary>
        public string DataType {
            get {
                // Der Datentyp steht im Parent-Objekt!
                return m_parent.DataType;
            }
        }
        
        /// <summary>
        /// PLC-(Instanz)variablenname.
        /// Leer bedeutet, dass eine Variable erzeugt wird.
        /// </summary>
        public string PLCVariable {
            get {
                return m_PLCVariable;
            }
            set {
                this.SetProperty(ref this.m_PLCVariable, value);
            }
        }
        
        /// <summary>
        /// PLC-Variableninformationen. 
        /// </summary>
        public string PLCVariableInfo {
            get {
                return this.m_PLCVariableInfo;
            }
            set {
                this.SetProperty(ref this.m_PLCVariableInfo, value);
            }
        }
        
        internal void SetModifiedFlag() {
            if ((this.m_parent != null)) {
                this.m_parent.SetModifiedFlag();
            }
        }
        
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            if (object.Equals(storage, value)) {
                return false;
            }
            storage = value;
            this.NotifyPropertyChanged(propertyName);
            this.SetModifiedFlag();
            return true;
        }
    }
    
    /// <summary>
    /// Ein Initialisierungskommando auf dem CoE-Interface.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.Runtime.InteropServices.ProgIdAttribute("ECATCfg.ECATFmmu")]
    [System.Runtime.InteropServices.GuidAttribute("2AA22027-6389-4A68-8304-ABD9628A68ED")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ECATCoeInitCmd : System.ComponentModel.INotifyPropertyChanged {
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Index")]
        private int m_index;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="SubIndex")]
        private int m_subIndex;
        

        [System.Runtime.Serialization.DataMemberAttribute(Name="Comment")]
        private string m_comment;

        [System.Runtime.Serialization.DataMemberAttribute(Name="Data")]
        private byte[] m_data;

        [System.Runtime.Serialization.DataMemberAttribute(Name="Transition")]
        private ECATCoeTransition m_transition;

        [System.Runtime.Serialization.DataMemberAttribute(Name="CompleteAccess")]
        private bool m_completeAccess;

        [System.Runtime.Serialization.DataMemberAttribute(Name="DataType")]
        private string m_dataType;
        
        /// <summary>
        /// Zeiger auf Parent. 
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Parent")]
        private ECATSlave m_parent;
        
        ///<summary>
        /// ENUMERATIONS
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="EnumValues")]
        private readonly ECATEnum m_enumValues = null;
        
        internal ECATCoeInitCmd() {
        }
        
        /// <summary>
        /// Erzeugt aus einem Dictionary-Eintrag einen InitCmd.
        /// </summary>
        /// <param name="dictObj"></param>
        internal ECATCoeInitCmd(ECATDictObject dictObj) {
            m_index = dictObj.Index;
            m_subIndex = dictObj.SubIndexAsInt;
            m_comment = dictObj.Name;

            m_completeAccess = false;
            m_transition = ECATCoeTransition.PS;
            m_dataType = Utils.NormalizeIECType(dictObj.DataType);
            m_enumValues = dictObj.EnumValues;
            if ((dictObj.DefaultData != null)) {
                m_data = ((byte[])(dictObj.DefaultData.Clone()));
            }
            else {
                m_data = new byte[Utils.BitToByte(dictObj.BitLen)];
            }
        } 
        
        internal ECATCoeInitCmd(ECATSlave parent, ESIFile.DeviceTypeMailboxCoEInitCmd esiCoeInitCmd) {
            m_parent = parent;
            m_index = Utils.FromHexDec(esiCoeInitCmd.Index);
            m_subIndex = Utils.FromHexDec(esiCoeInitCmd.SubIndex);
            m_comment = esiCoeInitCmd.Comment;

            m_completeAccess = (esiCoeInitCmd.CompleteAccessSpecified && esiCoeInitCmd.CompleteAccess);
            m_transition = ECATCoeInitCmd.GetTransition(esiCoeInitCmd.Transition);            

            if (((esiCoeInitCmd.Data.Value != null) 
                        && (esiCoeInitCmd.Data.Value.Length != 0))) {
                m_data = ((byte[])esiCoeInitCmd.Data.Value.Clone());
                DetermineDataTypeFromData();
            }
        }
        
        internal ECATCoeInitCmd(ECATSlave parent,
                                    ESIFile.ModuleTypeMailboxCoEInitCmd esiCoeInitCmd,
                                    ECATSlot slot) {
            m_parent = parent;
            m_index = CalcCmdIndex(esiCoeInitCmd, slot);
            m_subIndex = Utils.FromHexDec(esiCoeInitCmd.SubIndex);
            m_comment = esiCoeInitCmd.Comment;

            m_completeAccess = (esiCoeInitCmd.CompleteAccessSpecified && esiCoeInitCmd.CompleteAccess);
            m_transition = ECATCoeInitCmd.GetTransition(esiCoeInitCmd.Transition);

            if (((esiCoeInitCmd.Data.Value != null) 
                        && (esiCoeInitCmd.Data.Value.Length != 0))) {
                m_data = ((byte[])esiCoeInitCmd.Data.Value.Clone());
                DetermineDataTypeFromData();
                if (slot != null) {
                    m_comment = slot.Name + slot.SlaveSlotIdx.ToString() + "_" + m_comment;
                }
            }            
        }
        
        internal void DetermineDataTypeFromData() {
            // Bestimmung des Datentyps aus den Daten. Evtl ungenau, wegen SINT/USINT usw.
            switch(m_data.Length) {
                case 1:
                    m_dataType = "BYTE";
                    break;
                case 2:
                    m_dataType = "WORD";
                    break;
                case 4:
                    m_dataType = "DWORD";
                    break;
                case 8:
                    m_dataType = "LWORD";
                    break;
            }
        }

        private ECATCoeInitCmd(ECATSlave parent, ECATCoeInitCmd src) {
            if ((src == null)) {
                throw new System.ArgumentNullException("src");
            }
            m_parent = parent;
            
            m_index = src.m_index;
            m_subIndex = src.m_subIndex;
            m_comment = src.m_comment;
            if ((src.m_data != null)) {
                m_data = ((byte[])(src.m_data.Clone()));
            }
            m_transition = src.m_transition;
            m_completeAccess = src.m_completeAccess;
            m_dataType = src.m_dataType;
            m_enumValues = src.m_enumValues;
        }

        /// <summary>
        /// Erzeugt eine Kopie des InitCmds. Im Gegensatz zu einem
        /// "normalen" Field wird der Elternbezug überschrieben.
        /// </summary>
        /// <param name="parent">Neuer Parent</param>
        /// <returns>Kopie des InitCmds</returns>
        public virtual ECATCoeInitCmd Clone(ECATSlave parent) {
            return new ECATCoeInitCmd(parent, this);
        }

        /// <summary>
        /// Sdo-Index
        /// </summary>
        public int Index {
            get {
                return m_index;
            }
            set {
                this.SetProperty(ref this.m_index, value);
            }
        }
        
        /// <summary>
        /// Sdo-Subindex 
        /// </summary>
        public int SubIndex {
            get {
                return m_subIndex;
            }
            set {
                this.SetProperty(ref this.m_subIndex, value);
            }
        }
        

        /// <summary>
        /// Kommentar zum Kommando
        /// </summary>
        public string Comment {
            get {
                return m_comment;
            }
            set {
                this.SetProperty(ref this.m_comment, value);
            }
        }
        
        /// <summary>
        /// Daten
        /// </summary>
        public byte[] Data {
            get {
                return m_data;
            }
            set {
                this.SetProperty(ref this.m_data, value);
            }
        }
        
        /// <summary>
        /// Umwandlung des Data-Byte-Arrays bei primitiven Datentypen in den Typen bzw. Wert
        /// </summary>
        public object DataValue {
            get {
                if (m_enumValues != null)
                {
                    return Utils.FromByteArray(m_data, m_enumValues.BaseType);
                }
                else
                {
                    return Utils.FromByteArray(m_data, m_dataType);
                }
            }
            set {
                if (m_enumValues != null)
                {
                    Data = Utils.ToByteArray(value, m_enumValues.BaseType);
                }
                else
                {
                    Data = Utils.ToByteArray(value, m_dataType);
                }
            }
        }

        /// <summary>
        /// Statusübergang, in dem das Initkommando ausgeführt
        /// werden soll.
        /// </summary>
        public ECATCoeTransition Transition {
            get {
                return m_transition;
            }
            set {
                this.SetProperty(ref this.m_transition, value);
            }
        }
        
        /// <summary>
        /// true, falls vollständiger Zugriff auf die Objekte notwendig 
        /// (= alle Subindex-Werte - durch eins getrennt - als Array übertragen)
        /// </summary>
        public bool CompleteAccess {
            get {
                return m_completeAccess;
            }
            set {
                this.SetProperty(ref this.m_completeAccess, value);
            }
        }
        
        public string DataType {
            get {
                return m_dataType;
            }
            set {
                this.SetProperty(ref this.m_dataType, value);
            }
        }

        /// <summary>
        /// Gesamtlänge des Kommandos in Bits.
        /// </summary>
        public int BitLen {
            get {
                if (m_enumValues != null)
                {
                    return Utils.GetIECTypeSize(m_enumValues.BaseType);
                }
                else
                if (!string.IsNullOrEmpty(m_dataType)) {
                    // Datentyp hat Vorrang
                    return Utils.GetIECTypeSize(m_dataType);
                }
                else {
                    // Ansonsten bestimmen wir die Bit anhand des Datenfeldes
                    if ((m_data != null)) {       
                        return Utils.ByteToBit(m_data.Length);
                    }
                    else {
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// Parent = Slave dem der InitCmd angehört.
        /// SET-Methode ist internal und wird nur von der
        /// ECATSlave.verwendet.
        /// </summary>
        public ECATSlave Parent {
            get {
                return m_parent;
            }
            internal set {
                m_parent = value;
            }
        }
        
        internal void SetModifiedFlag() {
            if ((this.m_parent != null)) {
                ECATMaster master = m_parent.Master;
                if ((master != null) 
                            && (master.Project != null)) {
                    master.Project.ModifiedFlag = true;
                }
            }
        }
        
        internal ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd GetENICoeInitCmd() {
            ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd cmd = new ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd();
            cmd.Index = m_index;
            cmd.SubIndex = m_subIndex;
            cmd.Comment = m_comment;
            cmd.Data = m_data;            
            cmd.Timeout = 0;
            cmd.Ccs = 1;
            System.Collections.Generic.List<ENIFile.TransitionType> transitions = new System.Collections.Generic.List<ENIFile.TransitionType>();
            if ((m_transition & ECATCoeTransition.IP) != 0) {
                transitions.Add(ENIFile.TransitionType.IP);
            }
            if ((m_transition & ECATCoeTransition.PS) != 0) {
                transitions.Add(ENIFile.TransitionType.PS);
            }
            if ((m_transition & ECATCoeTransition.SO) != 0) {
                transitions.Add(ENIFile.TransitionType.SO);
            }
            if ((m_transition & ECATCoeTransition.SP) != 0) {
                transitions.Add(ENIFile.TransitionType.SP);
            }
            if ((m_transition & ECATCoeTransition.OP) != 0) {
                transitions.Add(ENIFile.TransitionType.OP);
            }
            if ((m_transition & ECATCoeTransition.OS) != 0) {
                transitions.Add(ENIFile.TransitionType.OS);
            }
            cmd.Transition = transitions.ToArray();
            if (m_completeAccess) {
                cmd.CompleteAccessSpecified = true;
                cmd.CompleteAccess = true;
            }
            return cmd;
        }

        internal static int CalcCmdIndex(ESIFile.ModuleTypeMailboxCoEInitCmd esiCoeInitCmd, ECATSlot slot) {
            int idx = Utils.FromHexDec(esiCoeInitCmd.Index.Value);
            if (esiCoeInitCmd.Index.DependOnSlotSpecified
                        && esiCoeInitCmd.Index.DependOnSlot
                        && (slot != null)) {
                idx = idx + (slot.SlaveSlotIdx * slot.SlotIndexIncrement);
            }
            if (esiCoeInitCmd.Index.DependOnSlotGroupSpecified
                        && esiCoeInitCmd.Index.DependOnSlotGroup
                        && (slot != null)
                        && (slot.SlotGroup != -1)) {
                idx = idx + (slot.SlotGroup * slot.SlotGroupIndexIncrement);
            }
            
            return idx;
        }
        
        internal static ECATCoeTransition GetTransition(ESIFile.DeviceTypeMailboxCoEInitCmdTransition[] trans) {
            ECATCoeTransition ecatTrans = ECATCoeTransition.None;
            foreach (ESIFile.DeviceTypeMailboxCoEInitCmdTransition t in trans) {
                switch (t) {
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.IP:
                        ecatTrans |= ECATCoeTransition.IP;
                        break;
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.PS:
                        ecatTrans |= ECATCoeTransition.PS;
                        break;
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.SO:
                        ecatTrans |= ECATCoeTransition.SO;
                        break;
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.SP:
                        ecatTrans |= ECATCoeTransition.SP;
                        break;
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.OP:
                        ecatTrans |= ECATCoeTransition.OP;
                        break;
                    case ESIFile.DeviceTypeMailboxCoEInitCmdTransition.OS:
                        ecatTrans |= ECATCoeTransition.OS;
                        break;
                }
            }
            return ecatTrans;
        }
        
        internal static ECATCoeTransition GetTransition(ESIFile.ModuleTypeMailboxCoEInitCmdTransition[] trans) {
            ECATCoeTransition ecatTrans = ECATCoeTransition.None;
            foreach (ESIFile.ModuleTypeMailboxCoEInitCmdTransition t in trans) {
                switch (t) {
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.IP:
                        ecatTrans |= ECATCoeTransition.IP;
                        break;
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.PS:
                        ecatTrans |= ECATCoeTransition.PS;
                        break;
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.SO:
                        ecatTrans |= ECATCoeTransition.SO;
                        break;
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.SP:
                        ecatTrans |= ECATCoeTransition.SP;
                        break;
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.OP:
                        ecatTrans |= ECATCoeTransition.OP;
                        break;
                    case ESIFile.ModuleTypeMailboxCoEInitCmdTransition.OS:
                        ecatTrans |= ECATCoeTransition.OS;
                        break;
                }
            }            
            return ecatTrans;
        }
        
        public ECATEnum EnumValues {
            get {
                return m_enumValues;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            if (object.Equals(storage, value)) {
                return false;
            }
            storage = value;
            this.NotifyPropertyChanged(propertyName);
            this.SetModifiedFlag();
            return true;
        }
    }
    
    /// <summary>
    /// EtherCAT Raw-Kommando-Objekt.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.InteropServices.ProgIdAttribute("ECATCfg.ECATRawCmd")]
    [System.Runtime.InteropServices.GuidAttribute("11801362-8A0A-4078-BC2C-8388E8E99F17")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ECATRawCmd : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Zeiger auf den Parent. Zeigt immer auf den Master, da RawCmd nur in einem Master auftreten
        /// können => DataFlow Control-FB
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Parent")]
        private ECATMaster m_parent;

        /// <summary>
        /// EtherCAT-Kommando.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Cmd")]
        private ECATCmd m_cmd;

        /// <summary>
        /// IEC-Datentyp.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="DataType")]
        private string m_dataType;

        /// <summary>
        /// Logische Adresse (4 Bytes).
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Address")]
        private uint m_logAddress;

        /// <summary>
        /// Position.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Adp")]
        private ushort m_adp;

        /// <summary>
        /// Offset.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="Ado")]
        private ushort m_ado;

        [System.Runtime.Serialization.DataMemberAttribute(Name="WorkCnt")]
        private uint m_workCnt;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Comment")]
        private string m_comment;

        /// <summary>
        /// Die Daten bzw. assignablen Objekte. 
        /// </summary>
        /// <remarks>
        /// Immer 2 Einträge, einer für die Eingänge, einer für die Ausgänge
        /// </remarks>
        [System.Runtime.Serialization.DataMemberAttribute(Name="AssignableObjects")]
        private System.Collections.Generic.List<ECATRawCmdAssignableObj> m_assignableObjects;
        
        private System.Collections.ObjectModel.ReadOnlyCollection<ECATRawCmdAssignableObj> m_ROassignableObjects;
        
        internal ECATRawCmd() {
            m_dataType = "BYTE";
            m_assignableObjects = new System.Collections.Generic.List<ECATRawCmdAssignableObj>();
            m_assignableObjects.Add(new ECATRawCmdAssignableObj(this, "Data In", true));
            m_assignableObjects.Add(new ECATRawCmdAssignableObj(this, "Data Out", false));
        }
        
        private ECATRawCmd(ECATMaster parent, ECATRawCmd src) {
            if ((src == null)) {
                throw new  System.ArgumentNullException("src");
            }
            m_parent = parent;
            m_cmd = src.m_cmd;
            m_dataType = src.m_dataType;
            m_logAddress = src.m_logAddress;
            m_adp = src.m_adp;
            m_ado = src.m_ado;
            m_workCnt = src.m_workCnt;
            m_comment = src.m_comment;
            m_assignableObjects = new System.Collections.Generic.List<ECATRawCmdAssignableObj>();
            foreach (ECATRawCmdAssignableObj obj in src.m_assignableObjects) {
                m_assignableObjects.Add(obj.Clone(this));
            }
        }

        /// <summary>
        /// Erzeugt eine Kopie des Kommandos. Im Gegensatz zu einem
        /// "normalen" Field wird der Elternbezug überschrieben.
        /// </summary>
        /// <param name="parent">Neuer Parent</param>
        /// <returns>Kopie des Kommandos</returns>
        public virtual ECATRawCmd Clone(ECATMaster parent) {
            return new ECATRawCmd(parent, this);
        }

        /// <summary>
        /// Parent des Kommandos, d.h. der EtherCAT-Master.
        /// Setter ist internal, da der Parent nur von der 
        /// ECATMaster-Klasse gesetzt wird.
        /// </summary>
        /// 
        public ECATMaster Parent {
            get {
                return m_parent;
            }
            internal set {
                m_parent = value;
            }
        }

        /// <summary>
        /// Das Commando.
        /// </summary>
        public ECATCmd Cmd {
            get {
                return m_cmd;
            }
            set {
                if (this.SetProperty(ref this.m_cmd, value)) {
                    NotifyPropertyChanged("IsLogicalCmd");
                    if (IsLogicalCmd) {
                        m_adp = 0;
                        NotifyPropertyChanged("Adp");
                        m_ado = 0;
                        NotifyPropertyChanged("Ado");                        
                    }
                    else {
                        m_logAddress = 0;
                        NotifyPropertyChanged("LogAddress");
                    }                
                }
            }
        }
        
        /// <summary>
        /// IEC-Datentyp des Payloads.
        /// </summary>
        public string DataType {
            get {
                return m_dataType;
            }
            set {
                this.SetProperty(ref this.m_dataType, value);
            }
        }

        /// <summary>
        /// Logische Adresse.
        /// </summary>
        public uint LogAddress {
            get {
                return m_logAddress;
            }
            set {
                if (IsLogicalCmd) {
                    this.SetProperty(ref this.m_logAddress, value);
                }
                else {
                    throw new System.InvalidOperationException("RawCmd must be logical");
                }
            }
        }
        
        /// <summary>
        /// Physikalische Adresse bzw. Positionsadresse im Ecat-Strang.
        /// </summary>
        public ushort Adp {
            get {
                return m_adp;
            }
            set {
                if (!IsLogicalCmd) {
                    this.SetProperty(ref this.m_adp, value);
                }
                else {
                    throw new System.InvalidOperationException("RawCmd must be physical");
                }                
            }
        }
        
        /// <summary>
        /// Offset in Speicher bzw. Offset in Strang.
        /// </summary>
        public ushort Ado {
            get {
                return m_ado;
            }
            set {
                if (!IsLogicalCmd) {
                    this.SetProperty(ref this.m_ado, value);
                }
                else {
                    throw new System.InvalidOperationException("RawCmd must be physical");
                }              
            }
        }
        
        /// <summary>
        /// WorkCnt=Arbeitszaehler erhöht diesen Wert je korrekter Datenverarbeitung
        /// </summary>
        public uint WorkCnt {
            get {
                return m_workCnt;
            }
            set {
                this.SetProperty(ref this.m_workCnt, value);
            }
        }

        /// <summary>
        /// Gesamtlänge des Kommandos in Bits.
        /// </summary>
        public int BitLen {
            get {
                int len = Utils.GetIECTypeSize(m_dataType);
                if ((len != -1)) {
                    return len;
                }
                else {
                    return 0;
                }
            }
        }
        
        /// <summary>
        /// true, wenn es sich um ein logisches Kommando handelt.
        /// </summary>
        public bool IsLogicalCmd {
            get {
                return ENIFrameCmd.IsLogicalCmd(m_cmd);
            }
        }

        /// <summary>
        /// Kommentar.
        /// </summary>
        public string Comment {
            get {
                return m_comment;
            }
            set {
                this.SetProperty(ref this.m_comment, value);
            }
        }
        
        /// <summary>
        /// Anzahl der assignable Objekte.
        /// </summary>
        public int AssignableObjectsCount{
            get {
                return m_assignableObjects.Count;
            }
        }
        
        /// <summary>
        /// Assignable Object mit Index i.
        /// </summary>
        /// <param name="i">Index des assignable Objekts. 0 ist die Eingangsseite, 1 ist die Ausgangsseite.</param>
        /// <returns>Assignable Objekt</returns>
        public ECATRawCmdAssignableObj GetAssignableObject(int i) {
            return this.m_assignableObjects[i];
        }
        
        /// <summary>
        /// Liste aller Assignable Objekte.
        /// (Nicht für COM-Interface)
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public System.Collections.ObjectModel.ReadOnlyCollection<ECATRawCmdAssignableObj> AssignableObjects {
            get {
                if ((this.m_ROassignableObjects == null)) {
                    this.m_ROassignableObjects = this.m_assignableObjects.AsReadOnly();
                }
                return this.m_ROassignableObjects;
            }
        }
        
        internal void SetModifiedFlag() {
            if (((m_parent != null) 
                        && (m_parent.Project != null))) {
                m_parent.Project.ModifiedFlag = true;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = "") {
            if (object.Equals(storage, value)) {
                return false;
            }
            storage = value;
            this.NotifyPropertyChanged(propertyName);
            this.SetModifiedFlag();
            return true;
        }
    }
}
