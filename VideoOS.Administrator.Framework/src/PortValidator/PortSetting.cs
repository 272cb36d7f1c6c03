/*
 * Gathers named host and port settings from registered owners and checks them for clashes on one
 * host. GetInstance creates an empty PortValidatorInstance and passes it to each registered
 * ReportPortsDelegate10, which can fill it through Add. Validate then checks that every port on
 * the host is within 1 to 65535 and used only once, and the out overload reports each bad port as
 * a PortConflict of ReadOnlyPortSetting snapshots.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PortValidator
{
    class PortSetting : IPortSetting10
    {
        public string Setting { get; internal set; }
        public string Host { get; set; }
        public int Port { get; set; }
    }

    /// <summary>
    /// Snapshot of a PortSetting: its values are copied at construction, so later edits to the
    /// source do not show here.
    /// </summary>
    class ReadOnlyPortSetting : IReadOnlyPortSetting10
    {
        internal ReadOnlyPortSetting(PortSetting Source)
        {
            Setting = Source.Setting;
            Host = Source.Host;
            Port = Source.Port;
        }

        public string Setting { get; private set; }
        public string Host { get; private set; }
        public int Port { get; private set; }
    }

    class PortConflict:IPortConflict10
    {
        /// <summary>
        /// Interface callers get a read-only wrapper over the same list, which Validate fills
        /// through the internal property.
        /// </summary>
        ICollection<IReadOnlyPortSetting10> IPortConflict10.ConflictingSettings { get { return ConflictingSettings.AsReadOnly(); } }
        internal List<IReadOnlyPortSetting10> ConflictingSettings { get { return ConflictingSettings_; } }
        internal List<IReadOnlyPortSetting10> ConflictingSettings_ = new List<IReadOnlyPortSetting10>();

        public int Port { get; internal set; }
    }

    class PortConflictList:IPortConflictList10
    {
        public ICollection<IPortConflict10> Conflicts { get; internal set; }

        /// <summary>
        /// Linear scan over Conflicts; it throws if Conflicts was never set, which Validate does
        /// before handing out a list.
        /// </summary>
        public bool HasConflict(int Port)
        {
            foreach (IPortConflict10 Conflict in Conflicts)
            {
                if (Conflict.Port == Port)
                    return true;
            }

            return false;
        }
    }

    class PortValidatorInstance:IPortValidatorInstance10
    {
        /// <summary>
        /// Keyed by setting name; adding the same name twice throws, as does the indexer for an
        /// unknown name.
        /// </summary>
        Dictionary<string, PortSetting> PortOwners = new Dictionary<string, PortSetting>();

        IPortSetting10 IPortValidatorInstance10.this[string Setting]
        {
            get { return PortOwners[Setting]; }
        }

        /// <summary>
        /// Returns true with Conflicts set to null when nothing clashes; Host is compared by
        /// ordinal string equality. Example: A and B on port 80 and C on port 0 give a false result
        /// and two conflicts, 80 holding A and B and 0 holding C.
        /// </summary>
        public bool Validate(string Host, out IPortConflictList10 Conflicts)
        {
            // Ports keeps the first valid owner of each port; ConflictingPorts collects the
            // settings of each clashing port.
            Dictionary<int, PortSetting> Ports = new Dictionary<int, PortSetting>();
            Dictionary<int, List<PortSetting>> ConflictingPorts = new Dictionary<int, List<PortSetting>>();

            foreach (PortSetting Setting in PortOwners.Values)
            {
                if (Setting.Host == Host)
                {
                    if (ConflictingPorts.ContainsKey(Setting.Port))
                        ConflictingPorts[Setting.Port].Add(Setting);
                    else
                    {
                        // Reaching the else branch means either a second owner of a valid port or
                        // a port outside 1 to 65535.
                        if (!Ports.ContainsKey(Setting.Port) && Setting.Port >= 1 && Setting.Port <= 65535)
                            Ports.Add(Setting.Port, Setting);
                        else
                        {
                            List<PortSetting> NewList = new List<PortSetting>();
                            // An out-of-range port was never put in Ports, so only a duplicate
                            // valid port brings its first owner into the list.
                            if (Setting.Port >= 1 && Setting.Port <= 65535)
                                NewList.Add(Ports[Setting.Port]);
                            NewList.Add(Setting);
                            ConflictingPorts.Add(Setting.Port, NewList);
                        }
                    }
                }
            }

            if (ConflictingPorts.Count > 0)
            {
                List<IPortConflict10> ConflictList = new List<IPortConflict10>();
                foreach (KeyValuePair<int, List<PortSetting>> Kvp in ConflictingPorts)
                {
                    PortConflict NewConflict = new PortConflict();
                    NewConflict.Port = Kvp.Key;

                    foreach (PortSetting Setting in Kvp.Value)
                    {
                        NewConflict.ConflictingSettings.Add(new ReadOnlyPortSetting(Setting));
                    }
                    ConflictList.Add(NewConflict);
                }

                PortConflictList NewConflictList = new PortConflictList();
                NewConflictList.Conflicts = ConflictList.AsReadOnly();
                Conflicts = NewConflictList;
                return false;
            }
            else
            {
                Conflicts = null;
                return true;
            }
        }

        /// <summary>
        /// Same rules as the other overload, but stops at the first bad port and builds no conflict
        /// details.
        /// </summary>
        public bool Validate(string Host)
        {
            Dictionary<int, PortSetting> Ports = new Dictionary<int, PortSetting>();

            foreach (PortSetting Setting in PortOwners.Values)
            {
                if (Setting.Host == Host)
                {
                    if (Ports.ContainsKey(Setting.Port) || Setting.Port < 1 || Setting.Port > 65535)
                        return false;
                    else
                        Ports.Add(Setting.Port, Setting);
                }
            }

            return true;
        }

        IPortSetting10 IPortValidatorInstance10.Add(string Setting)
        {
            PortSetting NewSetting = new PortSetting();
            NewSetting.Setting = Setting;

            PortOwners.Add(Setting, NewSetting);
            return NewSetting;
        }

        void IPortValidatorInstance10.Remove(IPortSetting10 Setting)
        {
            PortOwners.Remove(Setting.Setting);
        }

        IPortSetting10 IPortValidatorInstance10.Add(string Setting, string Host, int Port)
        {
            // Explicit interface members can only be called through the cast; the name is
            // registered before Host and Port are set.
            IPortSetting10 NewSetting = ((IPortValidatorInstance10)this).Add(Setting);
            NewSetting.Host = Host;
            NewSetting.Port = Port;

            return NewSetting;
        }
    }

    public class PortValidatorServer:IPortValidatorServer10
    {
        private object EventLock = new object();
        private event ReportPortsDelegate10 PortUsers_;

        void IPortValidatorServer10.RegisterPortOwner(ReportPortsDelegate10 PortOwner)
        {
            lock(EventLock)
            {
                PortUsers_ += PortOwner;
            }
        }

        void IPortValidatorServer10.UnregisterPortOwner(ReportPortsDelegate10 PortOwner)
        {
            lock (EventLock)
            {
                PortUsers_ -= PortOwner;
            }
        }

        /// <summary>
        /// Callbacks run while EventLock is held, so registering or unregistering from another
        /// thread waits until they return.
        /// </summary>
        public void FirePortUsers(IPortValidatorInstance10 instance)
        {
            lock (EventLock)
            {
                if (PortUsers_ != null)
                    PortUsers_(instance);
            }
        }

        IPortValidatorInstance10 IPortValidatorServer10.GetInstance()
        {
            PortValidatorInstance NewInstance = new PortValidatorInstance();
            // Owners add their settings before the instance is returned, so it is ready for
            // Validate.
            FirePortUsers(NewInstance);
            return NewInstance;
        }
    }
}
