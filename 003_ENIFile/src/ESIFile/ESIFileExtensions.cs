// In the global namespace on purpose: the callers (namespaces ECATCfg and ECATCfgGUI) do not
// import the ESIFile namespace, and an extension method is found only through its namespace.

/// <summary>
/// Picks one language out of the variants of an ESI text element (Name, Comment, Text...).
/// </summary>
public static class ESIFileExtensions {
    
    /// <summary>
    /// The value with LcId lcid, else the first value, else null (also for a null array).
    /// </summary>
    public static string GetLang(this ESIFile.NameType[] names, string lcid) {
        if (names == null || names.Length == 0) {
            return null;
        }
        foreach (ESIFile.NameType n in names) {
            if (n.LcId == lcid) {
                return n.Value;
            }
        }
        return names[0].Value;
    }
}
