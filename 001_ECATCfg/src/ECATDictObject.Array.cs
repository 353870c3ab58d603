using System;
using System.Collections.Generic;

namespace ECATCfg
{
  public partial class ECATDictObject
  {
    private static ECATDictObject FindArrayElement(int dictIdx, ESIFile.ObjectType esiObj, ESIFile.DataTypeType arrayType, bool isSimpleArray, ECATSlot slot, int index, int? subindex)
    {
      throw new NotImplementedException("[F] ECATDictObject.FindArrayElement");
    }

    private static void AddArrayElements(List<ECATDictObject> dictObjects, ESIFile.ObjectType esiObj, ESIFile.DataTypeType arrayType, bool isSimpleArray, ECATSlot slot)
    {
      throw new NotImplementedException("[F] ECATDictObject.AddArrayElements");
    }
  }
}
