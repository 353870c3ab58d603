/*
 * Holds one slot group of a device: its index, display name, optional picture path and its slots.
 * The constructor looks for the ESI group whose SlotGroup value, read by Utils.FromHexDec, equals
 * the index, and takes its 1033 name; otherwise it builds the name from the index.
 */
using System;
using System.IO;
using System.Linq;

namespace ECATCfg
{
	public class ECATSlotGroup
	{
		private int m_index;
		private string m_name;
		private string m_image;
		private ECATSlot[] m_slots;

		internal ECATSlotGroup(int index, ESIFile.DeviceTypeSlotsSlotGroupData[] esiGroupsData, ECATSlot[] slots, string pctPath)
		{
			m_index = index;
			// Index -1 gets a fixed name and never an image.
			if (index != -1)
			{
				if (esiGroupsData != null)
				{
					var gd = esiGroupsData.FirstOrDefault(item => Utils.FromHexDec(item.SlotGroup) == index);
					if (gd != null)
					{
						m_name = gd.Name.GetLang("1033");
						// Image stays null unless Item is a non-empty string naming an existing
						// file; pctPath is joined by plain concatenation.
						if ((gd.Item is string) && !String.IsNullOrEmpty((string)gd.Item) && File.Exists(pctPath + (string)gd.Item))
							m_image = pctPath + (string)gd.Item;
					}
					else
						m_name = "Slot group " + index.ToString();
				}
				else
					m_name = "Slot group " + index.ToString();
			}
			else
				m_name = "<ungrouped>";

			m_slots = slots;
		}
		public int Index { get { return m_index; } }
		public string Name { get { return m_name; } }
		public string Image { get { return m_image; } }
		public ECATSlot[] Slots { get { return m_slots; } }
	}
}
