/*
 * Turns object dictionary entries from two sources into flat ECATDictObject values, each with
 * index, optional subindex, name, IEC type, bit length, default bytes, access and PDO flags, and
 * an optional enum. For ESIFile profiles, BuildDictTypesMaps resolves each object's type by name.
 * FindDictObject then returns the first entry matching an index and subindex, and
 * GetDictObjectsList returns every entry that passes a filter. Records expand into one entry per
 * subitem, and array types go to FindArrayElement or AddArrayElements. For EDS input,
 * AppendDictObjectsListFromEDS flattens nested objects into the caller's list. Every filter test
 * derives flags first and then applies CheckFilterMask, and slot-dependent entries get a shifted
 * index and a slot-prefixed name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ECATCfg
{
  [Guid("A6415D14-1F96-4736-A99A-45AF90C53784")]
  [ProgId("ECATCfg.ECATDictObject")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public partial class ECATDictObject
  {
    #region Properties
    private int m_index = 0;
    /// <summary>
    /// Null means the entry is a whole object with no subindex. SubIndex exposes it boxed, or as
    /// null, and SubIndexAsInt maps null to 0.
    /// </summary>
    private Int32? m_subIndex = null;
    private string m_dataType = null;
    private int m_bitLen;
    private string m_name;
    private string m_comment;
    /// <summary>
    /// Stays null when no default value is found in the source. Otherwise it holds raw bytes, sized
    /// to the byte count of m_bitLen for parsed string and EDS integer defaults.
    /// </summary>
    private byte[] m_defaultData;
    private ECATDictObjectFlags m_flags;
    /// <summary>
    /// Only the array-element constructor sets this. Every other constructor leaves it false.
    /// </summary>
    private bool m_isSimpleArray;
    /// <summary>
    /// Holds an enum only for enum-typed entries. The array-element constructor never assigns it,
    /// so array elements always have null here.
    /// </summary>
    private readonly ECATEnum m_enumValues;

    #endregion Properties

    public int Index
    { get { return m_index; } }
    public object SubIndex
    { get { return m_subIndex; } }
    /// <summary>
    /// Because null maps to 0, a plain object and subindex 0 of the same index compare equal in
    /// FindDictObj.
    /// </summary>
    public int SubIndexAsInt
    { get { return m_subIndex ?? 0; } }
    public int BitLen
    { get { return m_bitLen; } }
    public string Name
    { get { return m_name; } }
    public string Comment
    { get { return m_comment; } }
    public string DataType
    { get { return m_dataType; } }
    public byte[] DefaultData
    { get { return m_defaultData; } }
    public ECATDictObjectFlags Flags
    { get { return m_flags; } }
    public bool IsSimpleArray
    { get { return m_isSimpleArray; } }

    /// <summary>
    /// Builds an entry for a whole ESI object that is neither record nor array. Its subindex stays
    /// null, and its texts are read in language "1033".
    /// </summary>
    private ECATDictObject(ESIFile.ObjectType esiObj, ECATSlot slot, ECATEnum enumValues)
    {
      m_index = CalcIndex(esiObj.Index, slot);
      m_subIndex = null;
      m_name = esiObj.Name.GetLang("1033");
      m_comment = esiObj.Comment.GetLang("1033");
      m_dataType = Utils.NormalizeIECType(esiObj.Type);
      // m_bitLen must be set before GetDefaultData runs, because a DefaultString value is resized
      // to BitToByte(m_bitLen) bytes.
      m_bitLen = esiObj.BitSize;
      m_flags = GetDictObjectFlags(esiObj);
      m_enumValues = enumValues;

      GetDefaultData(esiObj.Info);

      // A slot named "Mod" with SlaveSlotIdx 2 turns "Speed" into "Mod2_Speed". The prefix is
      // added after the default lookup, so it never affects default lookup.
      if (slot != null)
         m_name = slot.Name + slot.SlaveSlotIdx.ToString() + "_" + m_name;
    }

    /// <summary>
    /// Builds one element of an array object, with the element type and bit length supplied by the
    /// caller. The name gets the element position appended, so "Gains" with subidx 3 becomes
    /// "Gains[3]".
    /// </summary>
    private ECATDictObject(ESIFile.ObjectType esiObj, string dataType, int elemBitLen, int subidx, bool isSimpleArray, ECATSlot slot)
    {
      m_index = CalcIndex(esiObj.Index, slot);
      m_subIndex = subidx;
      string esiName = esiObj.Name.GetLang("1033");
      m_name = esiName + "[" + subidx.ToString() + "]";
      m_comment = esiObj.Comment.GetLang("1033");
      m_dataType = Utils.NormalizeIECType(dataType);
      m_bitLen = elemBitLen;      
      m_flags = GetDictObjectFlags(esiObj);
      m_isSimpleArray = isSimpleArray;
      // The default is found by position. Info item number subidx must be a SubItem, otherwise no
      // default is set. The bounds check is made against Items, and ItemsElementName is indexed
      // with the same subidx.
      if (esiObj.Info != null && esiObj.Info.Items != null && subidx < esiObj.Info.Items.Length && esiObj.Info.ItemsElementName[subidx] == ESIFile.ItemsChoiceType1.SubItem)
      {
        ESIFile.ObjectInfoTypeSubItem subItem = (ESIFile.ObjectInfoTypeSubItem)esiObj.Info.Items[subidx];
        GetDefaultData(subItem.Info);
      }

      if (slot != null)
        m_name = slot.Name + slot.SlaveSlotIdx.ToString() + "_" + m_name;

    }

    /// <summary>
    /// Builds an entry for one record subitem. The subindex is parsed from the SubIdx text, and the
    /// name joins object and subitem names, as in "Object - Sub". Flags come from the subitem,
    /// falling back to the object when the subitem has none.
    /// </summary>
    private ECATDictObject(ESIFile.ObjectType esiObj, ESIFile.SubItemType esiSubItemType, ECATSlot slot, ECATEnum enumValues)
    {
      m_index = CalcIndex(esiObj.Index, slot);
      m_subIndex = Utils.FromHexDec(esiSubItemType.SubIdx);
      m_name = esiObj.Name.GetLang("1033") + " - " + esiSubItemType.Name;
      m_comment = esiSubItemType.Comment.GetLang("1033");
      m_dataType = Utils.NormalizeIECType(esiSubItemType.Type);
      m_bitLen = esiSubItemType.BitSize;
      m_flags = GetDictObjectFlags(esiObj, esiSubItemType);
      m_enumValues = enumValues;

      // Unlike the array case, Info subitems are matched by name, not position. The first subitem
      // with an equal name supplies the default, and later duplicates are ignored.
      if (esiObj.Info != null && esiObj.Info.Items != null)
      {
        for (int i = 0; i < esiObj.Info.Items.Length; i++)
        {
          if (esiObj.Info.ItemsElementName[i] == ESIFile.ItemsChoiceType1.SubItem)
          {
            ESIFile.ObjectInfoTypeSubItem subItem = (ESIFile.ObjectInfoTypeSubItem)esiObj.Info.Items[i];
            if (subItem.Name == esiSubItemType.Name) // find if the default value is defined in Info section, using the name as identifier
            {
              GetDefaultData(subItem.Info);
              break;
            }
          }
        }
      }

      if (slot != null)
        m_name = slot.Name + slot.SlaveSlotIdx.ToString() + "_" + m_name;
    }

    /// <summary>
    /// Builds an entry from an EDS VAR object. The bit length is derived from the normalized IEC
    /// type name, and no comment text is set.
    /// </summary>
    internal ECATDictObject(EDS.EDSObject edsObj)
    {
      Trace.Assert(edsObj.ObjectType == EDS.enumObjectType.VAR);
      Trace.Assert(edsObj.DataType != null);
      Trace.Assert(edsObj.AccessType != null);

      m_index = edsObj.Index;
      m_subIndex = (int?)edsObj.SubIndex;
      m_name = edsObj.ParameterName;
      m_dataType = Utils.NormalizeIECType(edsObj.DataType.ToString());
      m_bitLen = Utils.GetIECTypeSize(m_dataType);

      if (!string.IsNullOrEmpty(edsObj.DefaultValue))
      {
        // REAL and LREAL defaults are parsed with the invariant culture, so "1.5" means one and a
        // half whatever the machine locale. Their bytes follow BitConverter's platform byte order.
        if (m_dataType == "REAL")
        {
          float floatVal = Convert.ToSingle(edsObj.DefaultValue, System.Globalization.CultureInfo.InvariantCulture);
          m_defaultData = BitConverter.GetBytes(floatVal);
        }
        else if (m_dataType == "LREAL")
        {
          double doubleVal = Convert.ToDouble(edsObj.DefaultValue, System.Globalization.CultureInfo.InvariantCulture);
          m_defaultData = BitConverter.GetBytes(doubleVal);
        }
        else
        {
          // Other defaults are parsed as a 32-bit int giving 4 bytes, then cut or zero-padded by
          // Array.Resize to the type's byte count. An 8-byte type therefore gets 4 value bytes
          // plus 4 zero bytes.
          int intVal = Utils.FromHexDec(edsObj.DefaultValue);
          m_defaultData = BitConverter.GetBytes(intVal);
          Array.Resize(ref m_defaultData, Utils.BitToByte(this.m_bitLen));
        }
      }

      m_flags = GetFlagsFromEDSObj(edsObj);
    }

    /// <summary>
    /// Maps EDS access to flags: ro and const give RO, wo gives WO, and rw, rww and rwr give RW.
    /// When PDO mapping is enabled, ro/const/rww add T, wo/rwr add R, and rw adds both. An unknown
    /// access value gives RO and ignores PDO mapping.
    /// </summary>
    private static ECATDictObjectFlags GetFlagsFromEDSObj(EDS.EDSObject edsObj)
    {
      bool pdoMapping = (edsObj.PDOMapping != null && edsObj.PDOMapping.Value == true);
      ECATDictObjectFlags flags;

      switch (edsObj.AccessType.Value)
      {
        case EDS.enumAccessType.ro: 
          flags = ECATDictObjectFlags.RO | (pdoMapping ? ECATDictObjectFlags.T : 0);
          break;
        case EDS.enumAccessType.wo: 
          flags = ECATDictObjectFlags.WO | (pdoMapping ? ECATDictObjectFlags.R : 0); 
          break;
        case EDS.enumAccessType.rw: 
          flags = ECATDictObjectFlags.RW | (pdoMapping ? (ECATDictObjectFlags.R | ECATDictObjectFlags.T) : 0);
          break;
        case EDS.enumAccessType.rww:
          flags = ECATDictObjectFlags.RW | (pdoMapping ? ECATDictObjectFlags.T : 0);
          break;
        case EDS.enumAccessType.rwr:
          flags = ECATDictObjectFlags.RW | (pdoMapping ? ECATDictObjectFlags.R : 0);
          break;
        case EDS.enumAccessType.@const:
          flags = ECATDictObjectFlags.RO | (pdoMapping ? ECATDictObjectFlags.T : 0);
          break;
        default:
           flags = ECATDictObjectFlags.RO;
           break;
      }
      return flags;
    }

    /// <summary>
    /// Each offset needs both its Specified flag and its value to be true, plus a slot. For
    /// example, base 0x6000 with SlaveSlotIdx 2 and SlotIndexIncrement 0x10 gives 0x6020. SlotGroup
    /// 1 with SlotGroupIndexIncrement 0x800 then gives 0x6820. A null slot leaves the base index
    /// unchanged.
    /// </summary>
    private static int CalcIndex(ESIFile.ObjectTypeIndex esiIndex, ECATSlot slot)
    {
      int index = Utils.FromHexDec(esiIndex.Value);
      if (esiIndex.DependOnSlotSpecified && esiIndex.DependOnSlot && slot != null)
        index += slot.SlaveSlotIdx * slot.SlotIndexIncrement;

      // A SlotGroup of -1 skips the group offset even when the object depends on the group.
      if (esiIndex.DependOnSlotGroupSpecified && esiIndex.DependOnSlotGroup && slot != null && slot.SlotGroup != -1)
        index += slot.SlotGroup * slot.SlotGroupIndexIncrement;

      return index;
    }

    /// <summary>
    /// Scans Info items in order, and the first DefaultData or DefaultString wins. DefaultData
    /// bytes are kept as given. DefaultString is parsed as an integer and sized to the entry's byte
    /// count. If neither is present, m_defaultData is left as it was.
    /// </summary>
    private void GetDefaultData(ESIFile.ObjectInfoType esiObjInfo)
    {
      if (esiObjInfo == null || esiObjInfo.Items == null)
        return;

      for (int i = 0; i < esiObjInfo.Items.Length; i++)
      {
        if (esiObjInfo.ItemsElementName[i] == ESIFile.ItemsChoiceType1.DefaultData)
        {
          m_defaultData = (byte[])esiObjInfo.Items[i];
          return;
        }

        if (esiObjInfo.ItemsElementName[i] == ESIFile.ItemsChoiceType1.DefaultString)
        {
          int intVal = Utils.FromHexDec((string)esiObjInfo.Items[i]);
          m_defaultData = BitConverter.GetBytes(intVal);
          Array.Resize(ref m_defaultData, Utils.BitToByte(this.m_bitLen));
          return;
        }
      }
    }

    /// <summary>
    /// Both maps are keyed by type name, so with duplicate names the later definition wins. Enum
    /// types appear in both maps, and all other types appear only in the type map.
    /// </summary>
    private static (Dictionary<string, ESIFile.DataTypeType>, Dictionary<string, ECATEnum>) BuildDictTypesMaps(ESIFile.DictionaryType dict)
    {
      Dictionary<string, ESIFile.DataTypeType> dictTypes = new Dictionary<string, ESIFile.DataTypeType>();
      Dictionary<string, ECATEnum> dictEnums = new Dictionary<string, ECATEnum>();
      foreach (var dt in dict.DataTypes)
      {
        if (dt.IsEnum)
          dictEnums[dt.Name] = new ECATEnum(dt);

        dictTypes[dt.Name] = dt;
      }
      return (dictTypes, dictEnums);
    }

    /// <summary>
    /// Rebuilds the type maps on every call and returns the first object or subitem matching index
    /// and subindex. It returns null when the profile is null, holds no dictionary, or has no
    /// match. Objects whose type name is not in the dictionary are skipped silently.
    /// </summary>
    internal static ECATDictObject FindDictObject(ESIFile.ProfileType ESIProfile, int index, int? subindex, ECATSlot slot)
    {
      if (ESIProfile == null)
        return null;

      // Extract Dictionary Profile
      ESIFile.DictionaryType esiDict = ESIProfile.Item as ESIFile.DictionaryType;
      if (esiDict == null)
        return null;

      var (dictTypes, dictEnums) = BuildDictTypesMaps(esiDict);
      foreach (ESIFile.ObjectType esiObj in esiDict.Objects)
      {
        ESIFile.DataTypeType dataType;
        if (!dictTypes.TryGetValue(esiObj.Type, out dataType))
          continue;

        int dictIdx = CalcIndex(esiObj.Index, slot);
        // The record test comes first, so a type that is both record and array or enum is treated
        // as a record.
        if (dataType.IsRecord) // handle record type      
        {
          foreach (ESIFile.SubItemType subItem in dataType.Items)
          {
            ESIFile.DataTypeType subDataType;
            if (!dictTypes.TryGetValue(subItem.Type, out subDataType))
              continue;

            // Array subitems inside a record are passed with isSimpleArray false, while top-level
            // arrays pass true.
            if (subDataType.IsArray) // handle array
            {
              ECATDictObject obj = FindArrayElement(dictIdx, esiObj, subDataType, false, slot, index, subindex);
              if (obj != null)
                return obj;
            }
            else if (subDataType.IsEnum) // handle enum
            {
              // A record subitem matches only when a subindex was requested and equals its parsed
              // SubIdx.
              if (dictIdx == index && subindex.HasValue && subindex.Value == Utils.FromHexDec(subItem.SubIdx))
                return new ECATDictObject(esiObj, subItem, slot, Utils.FindDictValue(dictEnums, subItem.Type));
            }
            else
            {
              if (dictIdx == index && subindex.HasValue && subindex.Value == Utils.FromHexDec(subItem.SubIdx))
                return new ECATDictObject(esiObj, subItem, slot, null);
            }
          }
        }
        else if (dataType.IsArray) // handle arrays
        {
          ECATDictObject obj = FindArrayElement(dictIdx, esiObj, dataType, true, slot, index, subindex);
          if (obj != null)
            return obj;
        }
        else if (dataType.IsEnum) // handle enums
        {
          // Plain and enum objects match only when no subindex is requested. Asking for subindex 0
          // of such an object finds nothing here.
          if (dictIdx == index && !subindex.HasValue)
            return new ECATDictObject(esiObj, slot, Utils.FindDictValue(dictEnums, esiObj.Type));        
        }
        else
        {
          if (dictIdx == index && !subindex.HasValue)
            return new ECATDictObject(esiObj, slot, null);
        }
      }

      return null;
    }

    /// <summary>
    /// Walks the dictionary the same way as FindDictObject but collects every entry that passes the
    /// filter. It returns null, not an empty list, when the profile or its dictionary is missing.
    /// </summary>
    internal static List<ECATDictObject> GetDictObjectsList(ESIFile.ProfileType ESIProfile, ECATDictObjectFilter filterType, ECATSlot slot)
    {
      if (ESIProfile == null)
        return null;

      // Extract Dictionary Profile
      ESIFile.DictionaryType esiDict = ESIProfile.Item as ESIFile.DictionaryType;
      if (esiDict == null)
        return null;

      var (dictTypes, dictEnums) = BuildDictTypesMaps(esiDict);
      // Convert Dictionary Profile
      List<ECATDictObject> dictObjects = new List<ECATDictObject>();
      foreach (ESIFile.ObjectType esiObj in esiDict.Objects)
      {
        ESIFile.DataTypeType dataType;
        if (!dictTypes.TryGetValue(esiObj.Type, out dataType))
          continue;
        if (dataType.IsRecord)
        {
          foreach (ESIFile.SubItemType subItem in dataType.Items)
          {
            ESIFile.DataTypeType subDataType;
            // For records the filter runs per subitem, using subitem flags with the object
            // fallback. A subitem can therefore pass while its sibling fails.
            if (!CheckFilter(filterType, esiObj, subItem) || !dictTypes.TryGetValue(subItem.Type, out subDataType))
              continue;

            if (subDataType.IsArray) // handle array, look for arraytype in the dict list
            {
              AddArrayElements(dictObjects, esiObj, subDataType, false, slot);
              continue;
            }
            else if (subDataType.IsEnum) // handle enum
              dictObjects.Add(new ECATDictObject(esiObj, subItem, slot, Utils.FindDictValue(dictEnums, subItem.Type)));
            else
              dictObjects.Add(new ECATDictObject(esiObj, subItem, slot, null));
          }
        }
        else
        if (CheckFilter(filterType, esiObj))
        {
          if (dataType.IsArray)
          {
            AddArrayElements(dictObjects, esiObj, dataType, true, slot);
            continue;
          }
          else if (dataType.IsEnum) // handle enum
            dictObjects.Add(new ECATDictObject(esiObj, slot, Utils.FindDictValue(dictEnums, esiObj.Type)));
          else
            dictObjects.Add(new ECATDictObject(esiObj, slot, null));
        }
      }
      return dictObjects;
    }


    /// <summary>
    /// Recurses depth-first: VAR objects that pass the filter are appended, and containers with
    /// SubObjects are descended into. A container itself is never added, so nesting ends up as one
    /// flat list.
    /// </summary>
    internal static void AppendDictObjectsListFromEDS(List<ECATDictObject> list, ECATDictObjectFilter filterType, List<EDS.EDSObject> edsObjList)
    {
      foreach (var esiObj in edsObjList)
      {
        if (esiObj.ObjectType == EDS.enumObjectType.VAR)
        {
          if (CheckFilter(filterType, esiObj))
            list.Add(new ECATDictObject(esiObj));
        }
        else
        if (esiObj.SubObjects != null)
          AppendDictObjectsListFromEDS(list, filterType, esiObj.SubObjects);
      }
    }
    /// <summary>
    /// {ECATDictObjectFilter.Rd => ECATDictObjectFlags.RO or RW} or
    /// {ECATDictObjectFilter.Wr => ECATDictObjectFlags.WO or RW} AND
    /// {ECATDictObjectFilter.TxRx => ECATDictObjectFlags.T and R...
    /// </summary>
    private static bool CheckFilterMask(ECATDictObjectFilter filterType, ECATDictObjectFlags flags)
    {
      // Rd passes only RO or RW, and Wr passes only WO or RW. With both set, only RW objects get
      // through.
      if (filterType.HasFlag(ECATDictObjectFilter.Rd) && !flags.HasFlag(ECATDictObjectFlags.RO) && !flags.HasFlag(ECATDictObjectFlags.RW))
        return false;

      if (filterType.HasFlag(ECATDictObjectFilter.Wr) && !flags.HasFlag(ECATDictObjectFlags.WO) && !flags.HasFlag(ECATDictObjectFlags.RW))
        return false;

      // Once any PDO-mapping filter bit is set, the result depends only on the object's T and R
      // flags and which Tx, Rx, TxRx or None bits the filter holds. The access checks above must
      // already have passed.
      if ((filterType & (ECATDictObjectFilter.PDOMappingFilterMask)) != 0)
      {
        // HasFlag on T|R is true only when both bits are set, so it must be tested before the
        // single-bit cases. Otherwise a T+R object would be judged as Tx alone.
        if (flags.HasFlag(ECATDictObjectFlags.T | ECATDictObjectFlags.R))
          return filterType.HasFlag(ECATDictObjectFilter.TxRx);

        else if (flags.HasFlag(ECATDictObjectFlags.T))
          return filterType.HasFlag(ECATDictObjectFilter.Tx);

        else if (flags.HasFlag(ECATDictObjectFlags.R))
          return filterType.HasFlag(ECATDictObjectFilter.Rx);

        return filterType.HasFlag(ECATDictObjectFilter.None);
      }
      return true;
    }
    private static bool CheckFilter(ECATDictObjectFilter filterType, EDS.EDSObject edsObj)
    {
      // A None filter skips flag computation entirely, so every object passes.
      if (filterType == ECATDictObjectFilter.None)
        return true; // no filter

      ECATDictObjectFlags flags = GetFlagsFromEDSObj(edsObj);
      return CheckFilterMask(filterType, flags);
    }

    private static bool CheckFilter(ECATDictObjectFilter filterType, ESIFile.ObjectType esiObj)
    {
      if (filterType == ECATDictObjectFilter.None)
        return true; // no filter

      ECATDictObjectFlags flags = GetDictObjectFlags(esiObj);

      return CheckFilterMask(filterType, flags);
    }

    private static bool CheckFilter(ECATDictObjectFilter filterType, ESIFile.ObjectType esiObj, ESIFile.SubItemType subItem)
    {
      if (filterType == ECATDictObjectFilter.None)
        return true; // no filter

      ECATDictObjectFlags flags = GetDictObjectFlags( esiObj, subItem);

      return CheckFilterMask(filterType, flags);

    }

    /// <summary>
    /// A missing Flags element or a missing Access gives RO. An unrecognised Access string gives no
    /// access bit at all, so such an object fails both Rd and Wr filters. Category, PDO mapping in
    /// either letter case or order, Backup == 1 and Setting == 1 add M/O/C, T/R, B and S.
    /// </summary>
    private static ECATDictObjectFlags GetDictObjectFlags(ESIFile.ObjectType esiObj)
    {
      ECATDictObjectFlags flags = 0;
      if (esiObj.Flags != null)
      {
        if (esiObj.Flags.Access != null)
        {
          switch (esiObj.Flags.Access.Value)
          {
            case "rw": flags |= ECATDictObjectFlags.RW; break;
            case "wo": flags |= ECATDictObjectFlags.WO; break;
            case "ro": flags |= ECATDictObjectFlags.RO; break;
            default: break;
          }
        }
        else
          flags |= ECATDictObjectFlags.RO; // assumes it's read only by default

        if (esiObj.Flags.CategorySpecified)
        {
          switch (esiObj.Flags.Category)
          {
            case ESIFile.ObjectTypeFlagsCategory.M: flags |= ECATDictObjectFlags.M; break;
            case ESIFile.ObjectTypeFlagsCategory.O: flags |= ECATDictObjectFlags.O; break;
            case ESIFile.ObjectTypeFlagsCategory.C: flags |= ECATDictObjectFlags.C; break;
            default: break;
          }
        }

        if (esiObj.Flags.PdoMappingSpecified)
        {
          switch (esiObj.Flags.PdoMapping)
          {
            case ESIFile.ObjectTypeFlagsPdoMapping.T:
            case ESIFile.ObjectTypeFlagsPdoMapping.t:
              flags |= ECATDictObjectFlags.T; break;
            case ESIFile.ObjectTypeFlagsPdoMapping.R:
            case ESIFile.ObjectTypeFlagsPdoMapping.r:
              flags |= ECATDictObjectFlags.R; break;
            case ESIFile.ObjectTypeFlagsPdoMapping.TR:
            case ESIFile.ObjectTypeFlagsPdoMapping.RT:
            case ESIFile.ObjectTypeFlagsPdoMapping.tr:
            case ESIFile.ObjectTypeFlagsPdoMapping.rt:
              flags |= ECATDictObjectFlags.T | ECATDictObjectFlags.R; break;  
            default: break;
          }
        }

        if (esiObj.Flags.BackupSpecified && esiObj.Flags.Backup == 1)
          flags |= ECATDictObjectFlags.B;

        if (esiObj.Flags.SettingSpecified && esiObj.Flags.Setting == 1)
          flags |= ECATDictObjectFlags.S;
      }
      else
        flags |= ECATDictObjectFlags.RO; // assumes it's read only by default

      return flags;
    }

    /// <summary>
    /// When the subitem has its own Flags, they replace the object's flags entirely, with no
    /// merging. Unlike the object version, a missing Access here gives no access bit rather than
    /// RO.
    /// </summary>
    private static ECATDictObjectFlags GetDictObjectFlags(ESIFile.ObjectType esiObj, ESIFile.SubItemType subItem)
    {
      if (subItem.Flags == null)
        return GetDictObjectFlags(esiObj);

      ECATDictObjectFlags flags = 0;
      if (subItem.Flags != null)
      {
        if (subItem.Flags.Access != null)
        {
          switch (subItem.Flags.Access.Value)
          {
            case "rw": flags |= ECATDictObjectFlags.RW; break;
            case "wo": flags |= ECATDictObjectFlags.WO; break;
            case "ro": flags |= ECATDictObjectFlags.RO; break;
            default: break;
          }
        }

        if (subItem.Flags.CategorySpecified)
        {
          switch (subItem.Flags.Category)
          {
            case ESIFile.SubItemTypeFlagsCategory.M: flags |= ECATDictObjectFlags.M; break;
            case ESIFile.SubItemTypeFlagsCategory.O: flags |= ECATDictObjectFlags.O; break;
            case ESIFile.SubItemTypeFlagsCategory.C: flags |= ECATDictObjectFlags.C; break;
            default: break;
          }
        }

        if (subItem.Flags.PdoMappingSpecified)
        {
          switch (subItem.Flags.PdoMapping)
          {
            case ESIFile.SubItemTypeFlagsPdoMapping.T:
            case ESIFile.SubItemTypeFlagsPdoMapping.t:
              flags |= ECATDictObjectFlags.T; break;
            case ESIFile.SubItemTypeFlagsPdoMapping.R:
            case ESIFile.SubItemTypeFlagsPdoMapping.r:
              flags |= ECATDictObjectFlags.R; break;
            case ESIFile.SubItemTypeFlagsPdoMapping.TR:
            case ESIFile.SubItemTypeFlagsPdoMapping.RT:
            case ESIFile.SubItemTypeFlagsPdoMapping.tr:
            case ESIFile.SubItemTypeFlagsPdoMapping.rt:
              flags |= ECATDictObjectFlags.T | ECATDictObjectFlags.R; break;  
            default: break;
          }
        }

        if (subItem.Flags.BackupSpecified && subItem.Flags.Backup == 1)
          flags |= ECATDictObjectFlags.B;

        if (subItem.Flags.SettingSpecified && subItem.Flags.Setting == 1)
          flags |= ECATDictObjectFlags.S;
      }

      return flags;
    }
    #region COM Objects
    /// <summary>
    /// Null unless the entry was built from an enum type found in the dictionary's enum map.
    /// </summary>
    public ECATEnum EnumValues { get { return m_enumValues; } }

    #endregion // COM Objects
  }

  public static class ECATDictObjects_ExtensionMethods
  {
    /// <summary>
    /// Linear search that returns the first entry with equal Index and SubIndexAsInt, or null when
    /// none matches. Subindex 0 also matches an entry that has no subindex.
    /// </summary>
    public static ECATDictObject FindDictObj(this ECATDictObject[] list, int index, int subindex)
    {
      foreach (var item in list)
        if (item.Index == index && item.SubIndexAsInt == subindex)
          return item;

      return null;
    }

  }

}
