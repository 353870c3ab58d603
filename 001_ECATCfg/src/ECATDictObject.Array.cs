using System;
using System.Collections.Generic;

namespace ECATCfg
{
  public partial class ECATDictObject
  {
    /// <summary>
    /// The element of an array object (see AddArrayElements) at the given index and subindex, or
    /// null; an array has no object without a subindex.
    /// </summary>
    private static ECATDictObject FindArrayElement(int dictIdx, ESIFile.ObjectType esiObj, ESIFile.DataTypeType arrayType, bool isSimpleArray, ECATSlot slot, int index, int? subindex)
    {
      if (dictIdx != index || !subindex.HasValue)
        return null;

      List<ECATDictObject> elements = new List<ECATDictObject>();
      AddArrayElements(elements, esiObj, arrayType, isSimpleArray, slot);
      return elements.Find(item => item.SubIndexAsInt == subindex.Value);
    }

    /// <summary>
    /// Adds one object per element of the first ArrayInfo, at subindex LBound on, typed with the
    /// array's BaseType and BitSize / Elements bits long. A top-level array whose elements start
    /// after subindex 0 also gets subindex 0, the USINT count; inside a record that count is the
    /// record's own SubIndex 000.
    /// </summary>
    private static void AddArrayElements(List<ECATDictObject> dictObjects, ESIFile.ObjectType esiObj, ESIFile.DataTypeType arrayType, bool isSimpleArray, ECATSlot slot)
    {
      ESIFile.ArrayInfoType arrayInfo = (ESIFile.ArrayInfoType)Array.Find(arrayType.Items, item => item is ESIFile.ArrayInfoType);
      if (isSimpleArray && arrayInfo.LBound > 0)
        dictObjects.Add(new ECATDictObject(esiObj, "USINT", 8, 0, true, slot));

      for (int i = 0; i < arrayInfo.Elements; i++)
        dictObjects.Add(new ECATDictObject(esiObj, arrayType.BaseType, arrayType.BitSize / arrayInfo.Elements, arrayInfo.LBound + i, isSimpleArray, slot));
    }
  }
}
