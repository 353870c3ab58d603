namespace ECATCfg
{
  /// <summary>
  /// NamespaceDoc is special namespace that the documentation engine
  /// uses to add basic documentation data like the namespace summary
  /// and remarks.
  /// There should only be one of these files in the whole assembly.
  /// </summary>
  /// <related>ECATCfg</related>
  internal class NamespaceDoc
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public NamespaceDoc()
    {
    }
  }
}
