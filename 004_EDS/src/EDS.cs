/*
 * Reads an INI-style device description through EDSFileReader and copies its FileInfo and
 * DeviceInfo keys into nullable fields, leaving a field null when its key is absent. The three
 * object lists come from EDSFileReader.GetEDSObjectsList. That method looks up each listed index
 * as its own section and passes the reader to the parse methods of complex objects. DummyUsage and
 * Comments are then filled from their own sections. FindDictObject searches the three lists for a
 * VAR entry by index and sub-index. All reading happens in the constructor, and the class carries
 * XML serialization attributes, so its public fields also form the serialized shape.
 */
namespace EDS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    
    
    [Serializable()]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType=true)]
    [XmlRoot(Namespace="", IsNullable=false)]
    public class EDSFile {
        public string FileName;
        /// <summary>
        /// Nullable so a missing key stays distinct from zero; the value goes through
        /// Utils.FromHex, so it must be decimal or carry a lowercase 0x prefix.
        /// </summary>
        public System.Nullable<byte> FileVersion;
        public System.Nullable<byte> FileRevision;
        public string EDSVersion;
        public string Description;
        public string CreationTime;
        public string CreationDate;
        public string CreatedBy;
        public string ModificationTime;
        public string ModificationDate;
        public string ModifiedBy;
        //DeviceInfo
        public string VendorName;
        public Nullable<uint> VendorNumber;
        public string ProductName;
        public Nullable<uint> ProductNumber;
        public Nullable<uint> RevisionNumber;
        public string OrderCode;
        public string DynamicChannelsSupported;
        public Nullable<byte> CompactPDO;
        /// <summary>
        /// Each flag is null when its key is missing and otherwise true for any nonzero decimal
        /// value; a hex value such as 0x1 makes the constructor throw FormatException.
        /// </summary>
        public Nullable<bool> BaudRate_10;
        public Nullable<bool> BaudRate_20;
        public Nullable<bool> BaudRate_50;
        public Nullable<bool> BaudRate_125;
        public Nullable<bool> BaudRate_250;
        public Nullable<bool> BaudRate_500;
        public Nullable<bool> BaudRate_800;
        public Nullable<bool> BaudRate_1000;
        public Nullable<bool> SimpleBootUpMaster;
        public Nullable<bool> SimpleBootUpSlave;
        public Nullable<byte> Granularity;
        public Nullable<ushort> NrOfRXPDO;
        public Nullable<ushort> NrOfTXPDO;
        public Nullable<bool> LSS_Supported;
        //DUMMY
        public List<enumDataType> DummyUsage;
        public List<string> Comments;        
        [XmlArrayItemAttribute]
        public List<EDSObject> MandatoryObjects;
        [XmlArrayItemAttribute]
        public List<EDSObject> OptionalObjects;
        [XmlArrayItemAttribute]
        public List<EDSObject> ManufacturerObjects;

        /// <summary>
        /// Creates an instance without reading any file, so every field, the object lists included,
        /// stays at its default.
        /// </summary>
        private EDSFile() { }
        public EDSFile(string filename)
        {
            // The whole file is parsed here, so a missing or unreadable path throws on this line
            // before any field is set.
            EDSFileReader eds = new EDSFileReader(filename);

            // GetValue returns null for an absent section or key, so string fields simply stay
            // null; section and key names match regardless of case.
            FileName = eds.GetValue("FileInfo","FileName");
            FileVersion = Utils.ParseByteOpt(eds.GetValue("FileInfo", "FileVersion"));
            FileRevision = Utils.ParseByteOpt(eds.GetValue("FileInfo", "FileRevision"));
            EDSVersion = eds.GetValue("FileInfo", "EDSVersion");
            Description = eds.GetValue("FileInfo", "Description");
            CreationTime = eds.GetValue("FileInfo", "CreationTime");
            CreationDate = eds.GetValue("FileInfo", "CreationDate");
            CreatedBy = eds.GetValue("FileInfo", "CreatedBy");
            ModificationTime = eds.GetValue("FileInfo", "ModificationTime");
            ModificationDate = eds.GetValue("FileInfo", "ModificationDate");
            ModifiedBy = eds.GetValue("FileInfo", "ModifiedBy");

            VendorName = eds.GetValue("DeviceInfo", "VendorName");
            VendorNumber = Utils.ParseUIntOpt(eds.GetValue("DeviceInfo", "VendorNumber"));
            ProductName = eds.GetValue("DeviceInfo", "ProductName");
            ProductNumber = Utils.ParseUIntOpt(eds.GetValue("DeviceInfo", "ProductNumber"));
            RevisionNumber = Utils.ParseUIntOpt(eds.GetValue("DeviceInfo", "RevisionNumber"));
            OrderCode = eds.GetValue("DeviceInfo", "OrderCode");
            DynamicChannelsSupported = eds.GetValue("DeviceInfo", "DynamicChannelsSupported");
            CompactPDO = Utils.ParseByteOpt(eds.GetValue("DeviceInfo", "CompactPDO"));
            BaudRate_10 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_10"));
            BaudRate_20 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_20"));
            BaudRate_50 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_50"));
            BaudRate_125 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_125"));
            BaudRate_250 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_250"));
            BaudRate_500 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_500"));
            BaudRate_800 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_800"));
            BaudRate_1000 = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "BaudRate_1000"));
            SimpleBootUpMaster = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "SimpleBootUpMaster"));
            SimpleBootUpSlave = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "SimpleBootUpSlave"));
            Granularity = Utils.ParseByteOpt(eds.GetValue("DeviceInfo", "Granularity"));
            NrOfRXPDO = Utils.ParseUShortOpt(eds.GetValue("DeviceInfo", "NrOfRXPDO"));
            NrOfTXPDO = Utils.ParseUShortOpt(eds.GetValue("DeviceInfo", "NrOfTXPDO"));
            LSS_Supported = Utils.ParseBooleanOpt(eds.GetValue("DeviceInfo", "LSS_Supported"));

            // Each call returns a list, empty when the section is absent, so these three fields
            // are never null after this constructor.
            MandatoryObjects = eds.GetEDSObjectsList("MandatoryObjects");
            OptionalObjects = eds.GetEDSObjectsList("OptionalObjects");
            ManufacturerObjects = eds.GetEDSObjectsList("ManufacturerObjects");

            DummyUsage = new List<enumDataType>();
            var section = eds.GetSection("DummyUsage");
            if (section != null)
            {
                foreach (var kv in section)
                {
                    // FromHex reads the value as decimal unless it starts with 0x; only a nonzero
                    // value adds the entry.
                    if (Utils.FromHex(kv.Value) != 0)
                    {
                        // For a key such as Dummy0007, the text after the first five characters,
                        // 0007, is read as hex 7 and stored as (enumDataType)7; a key shorter than
                        // five characters makes Substring throw.
                        enumDataType dt = (enumDataType)Convert.ToUInt32(kv.Key.Substring(5),16);
                        DummyUsage.Add(dt);
                    }
                }
            }

            Comments = new List<string>();
            section = eds.GetSection("Comments");
            if (section != null)
            {
                foreach (var kv in section)
                {
                    // Every key except Lines contributes its value, and the key names themselves
                    // are dropped.
                    if (kv.Key != "Lines")
                    {
                        Comments.Add(kv.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the mandatory list, then the optional list, then the manufacturer list, and
        /// returns the first match, so an index listed in several sections resolves to the earliest
        /// list; null when nothing matches.
        /// </summary>
        public EDSObject FindDictObject(ushort index, ushort? subindex)
        {
            EDSObject obj;

            obj = FindDictObjectInList(index, subindex, MandatoryObjects);
            if (obj != null)
                return obj;
            obj = FindDictObjectInList(index, subindex, OptionalObjects);
            if (obj != null)
                return obj;
            obj = FindDictObjectInList(index, subindex, ManufacturerObjects);
            if (obj != null)
                return obj;
            return null;
        }

        /// <summary>
        /// Depth-first search: a VAR item matches only when both Index and SubIndex equal the
        /// arguments. Any other item is never returned itself; instead its SubObjects are searched
        /// recursively, so a sub-entry is reached through its parent.
        /// </summary>
        private static EDSObject FindDictObjectInList(ushort index, ushort? subindex, List<EDSObject> edsObjList)
        {
            foreach (var item in edsObjList)
            {
                if (item.ObjectType == enumObjectType.VAR)
                {
                    if (item.Index != index)
                        continue;
                    if (item.SubIndex != subindex)
                        continue;
                    return item;
                }
                else if (item.SubObjects != null)
                {
                    var obj = FindDictObjectInList(index, subindex, item.SubObjects);
                    if (obj != null)
                        return obj;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Adds object-dictionary lookups on top of the generic INI parsing; a section is addressed by
    /// its index written as uppercase hex with no leading zeros.
    /// </summary>
    class EDSFileReader : INIReader
    {
        public EDSFileReader(string filename) : base(filename)
        {

        }

        internal EDSObject GetEDSObject(ushort index, ushort? subindex)
        {
            // ToString("X") adds no padding: index 0x1018 becomes 1018 and 0x20 becomes 20, and
            // subindex 1 appends sub1, giving 1018sub1; the case-insensitive lookup also accepts
            // 1018SUB1.
            string sectName = index.ToString("X");
            if (subindex != null)
                sectName += "sub" + subindex.Value.ToString("X");
            var sec = GetSection(sectName);
            if((sec == null) && (subindex!=null))
            {
                // Sub-indexes of one hex digit get the zero-padded retry, e.g. "1018sub01" or
                // "1018sub0A" for 10.
                if (subindex < 16)  //<- Some EDS files list sub-object names as "xxxYsubZZ"
                {
                    sectName = index.ToString("X") + "sub0" + subindex.Value.ToString("X");
                    sec = GetSection(sectName);
                }
            }
            if (sec == null)
                return null;
            // Null means no section exists under either spelling, and GetEDSObjectsList then skips
            // the entry.
            return new EDSObject(index, subindex, sec);
        }

        internal List<EDSObject> GetEDSObjectsList(string listname)
        {
            List<EDSObject> retList = new List<EDSObject>();
            //[MandatoryObjects]
            var MandObjSect = GetSection(listname);
            if (MandObjSect != null)
            {
                foreach (var kv in MandObjSect)
                {
                    // SupportedObjects is not treated as an object entry; every other value in the
                    // section is taken as an index.
                    if (kv.Key == "SupportedObjects")
                        continue;
                    
                    // FromHex reads a value without 0x as decimal, and the ushort cast keeps only
                    // the low 16 bits by default, so 0x11018 becomes 0x1018.
                    ushort index = (ushort)Utils.FromHex(kv.Value);

                    EDSObject edsObj = GetEDSObject(index, null);
                    // An index with no section of its own is left out of the result without any
                    // error.
                    if (edsObj != null)
                    {
                        // A complex object takes the compact path when CompactSubObj is set,
                        // otherwise the SubNumber path; with neither set, it is added without
                        // calling either parse method.
                        if (edsObj.IsComplexType())
                        {
                            if (edsObj.CompactSubObj != null)
                            { 
                                // The reader itself is passed so the parse call has access to the
                                // other sections of this same file.
                                edsObj.ParseEDSCompactObject(this);
                            }
                            else if (edsObj.SubNumber != null)
                            { 
                                edsObj.ParseEDSComplexObject(this);
                            }
                        }
                        retList.Add(edsObj);
                    }
                }
            }
            return retList;
        }
    }
}
