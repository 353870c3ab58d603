using ECATCfg;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ECATCfgGUI
{
  public static class ECATCtrlFactory
  {
        /** Provides the default resource dictionary. If it is not null, it is added to every created control.*/
        private static ResourceDictionary m_globalResDict;

        /** Creates the user controls. The type parameter is used to determine which type of control should be created. The object \a obj provides content for the control.
          * If the content type does not fit the requested type, null is returned. 
          * As 'special case' the type parameter can be 'NotSpecified'. In that case the factory will create the user control according to the type of obj. */

        public static UserControl CreateCtrl(ECATCtrlType ctrlType, Object obj)
        {
            // Sets an AppContext switch on every call, before any control is built, so it is in
            // effect when the first WPF control is created.
            AppContext.SetSwitch("Switch.MS.Internal.DoNotInvokeInWeakEventTableShutdownListener", true);

            // Stays null unless obj arrived wrapped in an ECATError; the controls receive it so
            // they can show the error alongside the content.
            ECATError ecatErrorObj = null;

            // If the control type is not specified determine it from the object type
            if (ctrlType == ECATCtrlType.NotSpecified)
            {
                // The biject may be of type error;
                if (obj is ECATError)
                {
                    // Unwrapping happens only when the type is NotSpecified; with an explicit type
                    // an ECATError obj reaches the cast below unchanged.
                    ecatErrorObj = (ECATError) obj;
                    obj = ecatErrorObj.Obj;
                }

                // Depening on the object type, get the corresponding type of control
                if (obj is ECATMaster)
                    ctrlType = ECATCtrlType.Master;
                else if (obj is ECATSlave)
                    ctrlType = ECATCtrlType.Slave;
                else if (obj is ECATSlavesList)
                    ctrlType = ECATCtrlType.SlavesList;
                else
                    return null;
            }

            // Create an instance of the control according to the type.
            UserControl res;

            // With an explicit type the cast throws InvalidCastException when obj does not match,
            // rather than returning null.
            switch (ctrlType)
            {
                case ECATCtrlType.Master:
                    res = new ECATMasterCtrl((ECATMaster) obj, ecatErrorObj);
                    break;
                case ECATCtrlType.Slave:
                    res = new ECATSlaveCtrl((ECATSlave)obj, ecatErrorObj);
                    break;
                case ECATCtrlType.SlavesList:
                    res = new ECATSlavesListCtrl((ECATSlavesList)obj, ecatErrorObj);
                    break;
                default:
                    return null;
            }

            // Each created control gets the shared dictionary merged; changing
            // GlobalResourceDictionary later affects only controls created afterwards.
            ApplyGlobalResourceDictionary(res);
            return res;
        }
        public static void ApplyGlobalResourceDictionary(FrameworkElement elem)
        {
            // Take care of the resource dictionary with the controls style
            if (m_globalResDict != null)
                elem.Resources.MergedDictionaries.Add(m_globalResDict);
        }

        /**********************************
      * Property: GlobalResourceDictionary
      * */
        public static ResourceDictionary GlobalResourceDictionary
        {
            // Null is allowed and turns off merging for new controls.
            set { m_globalResDict = value; }
            get { return m_globalResDict; }
        }

    }
}
