/*
 * Caches device templates by file name, so each file becomes an ECATDeviceTemplate only once until
 * Reset clears the cache. LoadDeviceTemplate builds and stores a template on a miss and returns
 * the stored one afterwards; the other methods read the cached names, device IDs or templates, or
 * remove one entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace ECATCfg
{
	internal class ECATDeviceTemplatesCache
	{
		readonly ECATFactory m_factory;
		Dictionary<string, ECATDeviceTemplate> m_dict = new Dictionary<string, ECATDeviceTemplate>();

		public ECATDeviceTemplatesCache(ECATFactory factory)
		{
			m_factory = factory;
		}

		public void Reset()
		{
			m_dict.Clear();
		}

		public ECATDeviceTemplate LoadDeviceTemplate(string filename)
		{
			ECATDeviceTemplate ret;

			if (m_dict.TryGetValue(filename, out ret) == false)
			{
				ret = new ECATDeviceTemplate(m_factory, filename);
				m_dict[filename] = ret;				
			}

			return ret;
		}

		public string[] GetLoadedTemplatesFileNames()
		{
			return m_dict.Keys.ToArray();
		}

		public string[] GetLoadedTemplatesDeviceIDs()
		{
			List<string> ret = new List<string>();
			foreach (var item in m_dict)
				ret.Add(item.Value.DeviceID);
			return ret.ToArray();
		}

		internal ECATDeviceTemplate[] GetTemplatesList()
		{
			return m_dict.Values.ToArray();
		}

		internal bool UnloadTemplate(ECATDeviceTemplate template)
		{
			// The entry is found by the template's FileName; false means no cached entry has that
			// key.
			return m_dict.Remove(template.FileName);
		}
	}
}
