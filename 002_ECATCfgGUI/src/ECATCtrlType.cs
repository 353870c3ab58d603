namespace ECATCfgGUI
{
    /// <summary>The kind of user control ECATCtrlFactory.CreateCtrl makes; NotSpecified: chosen from the object's type.</summary>
    public enum ECATCtrlType
    {
        NotSpecified,
        Master,
        Slave,
        SlavesList
    }
}
