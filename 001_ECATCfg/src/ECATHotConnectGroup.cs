using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ECATCfgXML;
using System.Linq;

using System.Runtime.Serialization;

using System.Runtime.InteropServices;


namespace ECATCfg
{
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATHotConnectGroup")]
    [Guid("7A4935BA-A39D-433A-B57A-2A16F76A9E5A")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATHotConnectGroup : ECATSlavesList
        , INotifyPropertyChanged
    {
        // devices connected to master master is root group, other devices are slaves of the master.

        [DataMember(Name = "Name")]
        string m_name;
        //
        // internals
        //
        internal ECATHotConnectGroup(string name) : base()
        {
            m_name = name;
        }

        /// <summary>
        /// This constructor leaves m_name null until Name is set.
        /// </summary>
        internal ECATHotConnectGroup(ECATMaster master) : base(ECATPortNum.Invalid, master)
        {
        }

        internal ECATHotConnectGroup Clone(ECATMaster newParent, bool fullCopy)
        {
            // create a copy of the group
            return new ECATHotConnectGroup(this, newParent, fullCopy ? SlaveCloneType.Full : SlaveCloneType.Reduced);
        }

        internal ECATHotConnectGroup Clone2(ECATMaster newParent, SlaveCloneType cloneType)
        {
            // create a copy of the group
            return new ECATHotConnectGroup(this, newParent, cloneType);
        }

        private ECATHotConnectGroup(ECATHotConnectGroup otherGrp, ECATMaster newParent, SlaveCloneType cloneType) : base(otherGrp, newParent, cloneType)
        {
            m_name = otherGrp.m_name;
        }

        public override bool InsertSlaveBeforeIdx(ECATSlave slave, int idx)
        {
            //when add a new slave to a hot connect group, the add action is done by dragdrop at tree view control. In this project, when a slave is added to tree view, an default value ADO(0x12), a slave control flag 'checkIdentification', will be added to the new slave. the behaviour of adding slave to an empty hot connect group is different from othe branches. when 'auto remove dummy slave' option is checked at the moment of adding a slave in an empty hot connect group, the new added slave is recognized as 'dummy slave' and removed. As a workaround, when add a slave failed and a hot connect group has empty sub branch, we reset thee slave CheckIdentification flag and set ADO value to 0x12. user will take responsibility to do group scan if auto checking identification has been enabled.
            bool bSuccess = base.InsertSlaveBeforeIdx(slave, idx);
            if (bSuccess && !slave.CheckIdentification)
            {
                // The identification check is turned on only for the group's first device: either
                // the group held nothing before this insert (Count is now 1) or the device went to
                // the front. A device that already has the check keeps its own ADO.
                if (Count == 1 || idx == 0)
                {
                    slave.IdentificationAdo = 0x12;
                    slave.CheckIdentification = true;
                }
            }
            return bSuccess;
        }


        /// <summary>
        /// Appends to resultList without clearing it. If no device is enabled, the list is left
        /// unchanged.
        /// </summary>
        internal void GetAllEnabledSlaves(List<ECATSlave> resultList)
        {
            Action<ECATSlave> action = (slave) =>
            {
                resultList.Add(slave);
            };
            int nextIdx;
            ECATSlave res = FindNextEnabledSlave(0, out nextIdx);
            if (res != null)
            {

                // The first enabled device starts the chain, so its previous port is reset and its
                // topology parent is the group name. The rest are appended in order by the action.
                res.SetPreviousPort(ECATPortNum.Invalid, -1);
                res.SetTopologyPreviousPort(ECATPortNum.Invalid, Name);
                resultList.Add(res);
                res.DoActionOnAllEnabledSlaves(nextIdx, action);
            }
        }


        public string Name
        {
            get
            {
                return m_name;

            }
            set
            {
                ECATMaster anEtherCATMaster = Master;
                if (anEtherCATMaster != null)
                {
                    // The sync unit is found by the old name, so this lookup must come before
                    // SetProperty changes m_name. With no master or no matching unit, only the
                    // group name changes.
                    ECATSyncUnit anEtherCATSync = anEtherCATMaster.FindSyncUnit(m_name);
                    if (anEtherCATSync != null)
                    {
                        anEtherCATSync.Name = value;
                    }
                }
                SetProperty(ref m_name, value);
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The local copy keeps the handler from turning null between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // An equal value returns false with no event and no modified flag.
            if (object.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            NotifyPropertyChanged(propertyName);
            SetModifiedFlag();
            return true;
        }
        #endregion // INotifyPropertyChanged
    }
}
