/*
 * Parses an INI-style text file once, in the constructor, into a map of sections, each mapping
 * keys to values. Both section and key names compare case-insensitively. Every later lookup only
 * reads these maps, and a missing section or key yields null or a caller-supplied default instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EDS
{
    class INIReader
    {
        private readonly Dictionary<string, Dictionary<string, string>> m_sections;

        public INIReader(string filename)
        {
            //SectionName is case insensitive
            m_sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
            
            using (StreamReader reader = new StreamReader(filename))
            {
                // Stays null until the first header, so key lines before any section are
                // discarded.
                Dictionary<string, string> section = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim(); // trim any white spaces at the beginning and end of a line
                    if (line == "") continue;           // ignore empty lines
                    // Only lines that start with a semicolon after trimming are comments; a
                    // semicolon later in a line stays part of the value.
                    if (line.StartsWith(";")) continue; // ignore comments
                    //Check if line could be a section name
                    if (line.StartsWith("[") & line.EndsWith("]"))
                    {
                        // The inner text is trimmed too, so [ 1000 ] names section 1000.
                        string secName = line.Substring(1, (line.Length - 2)).Trim();
                        //key names are case insensitive
                        section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                        // A repeated header replaces the earlier section with a fresh, empty one,
                        // so the earlier keys are lost.
                        m_sections[secName] = section;
                    }
                    else
                    {
                        // Splitting at the first = lets a value contain =; a line without = is
                        // ignored, and a repeated key keeps its last value.
                        int idx = line.IndexOf("=");
                        if (idx != -1 && section != null)
                        {
                            //Trim any whitespace in the name or value
                            section[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
                        }
                    }
                }
            }
        }

        public string GetValue(string sectionName, string keyName, string defval = null)
        {
            Dictionary<string, string> section;
            if(m_sections.TryGetValue(sectionName, out section) == false)
                return defval;
            string value;
            if(section.TryGetValue(keyName, out value) == false)
                return defval;
            return value;
        }

        public string[] GetSectionKeyNames(string sectionName)
        {
            Dictionary<string, string> section;
            if (m_sections.TryGetValue(sectionName, out section) == false)
                return null;
            return section.Keys.ToArray();
        }

        public IReadOnlyDictionary<string, string> GetSection(string sectionName)
        {
            Dictionary<string, string> section;
            if (m_sections.TryGetValue(sectionName, out section) == false)
                return null;
            // Returns the stored dictionary itself, not a copy, so the view reflects the parsed
            // data directly.
            return section;
        }

        public string[] GetSectionNames()
        {
            return m_sections.Keys.ToArray();
        }

        public IReadOnlyDictionary<string, Dictionary<string, string>> GetSections()
        {
            return m_sections;
        }
    }
}
