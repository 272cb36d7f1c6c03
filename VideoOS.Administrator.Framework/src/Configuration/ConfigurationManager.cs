using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using VideoOS.Administrator.Configuration;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Configuration
{
    /// <summary>
    /// The configuration store of the framework. The <see cref="ConfigurationNode"/> tree is kept in
    /// Configuration.xml in the application data folder (VideoOS/Administrator). Every restore point
    /// is a copy of the tree in the RestorePoints folder beside it, listed in RestorePoints.xml: one
    /// RestorePointSession element per run of the application, holding its RestorePoint elements.
    /// Restore point levels (property dialogs, imports) nest their restore points in the level's
    /// own RestorePoint element and can be rolled back as a whole.
    /// </summary>
    public class ConfigurationManager : IConfiguration10
    {
        /// <summary>
        /// The timestamp format read by RestorePoint and RestorePointSession.
        /// </summary>
        private const string TimestampFormat = "yyyy-MM-dd-HH-mm-ss-fff";

        /// <summary>
        /// A pushed restore point level.
        /// </summary>
        private class Level
        {
            public string Name;
            /// <summary>
            /// The state when the level was pushed; Pop(true) returns to it.
            /// </summary>
            public ConfigurationNode Base;
            /// <summary>
            /// The level's RestorePoint element, made with the first restore point inside the level.
            /// </summary>
            public XmlElement Element;
            public bool Changed;
            /// <summary>
            /// The base holds changes that no restore point has recorded.
            /// </summary>
            public bool Pending;
        }

        /// <summary>
        /// One lock serves readers and writers; these count what the current thread holds of it.
        /// </summary>
        [ThreadStatic]
        private static int ReadLocks_;
        [ThreadStatic]
        private static int WriteLocks_;
        private object Lock_ = new object();

        private string ConfigurationFile_;
        private string HistoryFile_;
        private string RestorePointFolder_;
        private XmlDocument History_;
        private XmlElement Session_;
        private XmlElement RecoverySession_;
        private int RestorePointCount_;

        private ConfigurationNode RootNode_;
        private ConfigurationNode Saved_;
        private ConfigurationNode LastRestorePoint_;
        private bool ChangedSinceRestorePoint_;
        private List<Level> Levels_ = new List<Level>();
        private bool ShuttingDown_;

        /// <summary>
        /// Loads the configuration file and the restore point history and starts a new session in it.
        /// </summary>
        public ConfigurationManager()
        {
            string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VideoOS"), "Administrator");
            ConfigurationFile_ = Path.Combine(folder, "Configuration.xml");
            HistoryFile_ = Path.Combine(folder, "RestorePoints.xml");
            RestorePointFolder_ = Path.Combine(folder, "RestorePoints");
            Directory.CreateDirectory(RestorePointFolder_);

            RootNode_ = new ConfigurationNode(null, "");
            ConfigurationHelperMethods.AddXmlNodeToConfigurationNode(RootNode_, LoadConfigurationFile(ConfigurationFile_), true);
            Saved_ = RootNode_.Clone();
            LastRestorePoint_ = Saved_;

            History_ = new XmlDocument();
            History_.XmlResolver = null;
            if (File.Exists(HistoryFile_))
                History_.Load(HistoryFile_);
            else
                History_.AppendChild(History_.CreateElement("RestorePoints"));

            // A previous run whose session has restore points but no StopTime ended without shutting down.
            XmlElement previous = History_.DocumentElement.LastChild as XmlElement;
            if (previous != null && previous["StopTime"] == null && previous["RestorePoint"] != null)
                RecoverySession_ = previous;

            Session_ = History_.CreateElement("RestorePointSession");
            AddElement(Session_, "Timestamp", Now());
            History_.DocumentElement.AppendChild(Session_);
            History_.Save(HistoryFile_);

            ConfigurationNode.OnConfigurationChange += ConfigurationNode_OnConfigurationChange;
        }

        #region Tree

        /// <summary>
        /// Gets the top node of the current configuration.
        /// </summary>
        public ConfigurationNode RootNode
        {
            get { return RootNode_; }
        }

        IConfigurationNode10 IConfiguration10.RootNode
        {
            get { return RootNode_; }
        }

        /// <summary>
        /// Raised by <see cref="TriggerConfigurationChanged"/> when the configuration has changed.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Tells the managers and panes that the configuration has changed.
        /// </summary>
        public void TriggerConfigurationChanged()
        {
            if (ConfigurationChanged != null)
                ConfigurationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every change of a node of the current tree is a change since the last restore point and
        /// within the current level; changes of copies and restore point trees are not.
        /// </summary>
        private void ConfigurationNode_OnConfigurationChange(object sender, EventArgs e)
        {
            ConfigurationNode node = sender as ConfigurationNode;
            while (node != null && node.Parent != null)
                node = node.Parent;
            if (node != null && node == RootNode_)
                MarkChanged();
        }

        private void MarkChanged()
        {
            ChangedSinceRestorePoint_ = true;
            if (Levels_.Count > 0)
                Levels_[Levels_.Count - 1].Changed = true;
        }

        /// <summary>
        /// Makes a copy of State the current tree.
        /// </summary>
        private void SetRootNode(ConfigurationNode State)
        {
            RootNode_ = State.Clone();
        }

        /// <summary>
        /// Reads a file written by the configuration manager (configuration, restore point).
        /// </summary>
        /// <param name="FileName">The file.</param>
        /// <returns>The element holding the tree, or null when the file does not exist.</returns>
        public XmlNode LoadConfigurationFile(string FileName)
        {
            if (!File.Exists(FileName))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            return doc.DocumentElement;
        }

        private void WriteConfigurationFile(ConfigurationNode Node, string FileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            doc.AppendChild(doc.CreateElement("Configuration"));
            ConfigurationHelperMethods.AddToXmlDocument(Node, doc, doc.DocumentElement);
            doc.Save(FileName);
        }

        /// <summary>
        /// Replaces the configuration with the children of an XML element (an imported file).
        /// </summary>
        public void Load(XmlNode ConfigurationNode)
        {
            BeginWrite();
            try
            {
                RootNode_ = new ConfigurationNode(null, "");
                ConfigurationHelperMethods.AddXmlNodeToConfigurationNode(RootNode_, ConfigurationNode, true);
                MarkChanged();
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Lets the managers and panes take up a configuration that replaced the current one.
        /// </summary>
        /// <returns>True when the configuration is accepted.</returns>
        public bool FireConfigurationRestored()
        {
            TriggerConfigurationChanged();
            return true;
        }

        /// <summary>
        /// Saves the configuration, with the remembered answers of the question dialogs, to the
        /// configuration file.
        /// </summary>
        public void Save()
        {
            BeginWrite();
            try
            {
                FrameworkManagers.QuestionDialogManager.SaveDefaults(RootNode_);
                WriteConfigurationFile(RootNode_, ConfigurationFile_);
                Saved_ = RootNode_.Clone();
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Returns to the configuration last saved.
        /// </summary>
        public void DiscardChanges()
        {
            BeginWrite();
            try
            {
                SetRootNode(Saved_);
                LastRestorePoint_ = Saved_;
                ChangedSinceRestorePoint_ = false;
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Returns to the last restore point, dropping the changes made since.
        /// </summary>
        public void Reset()
        {
            BeginWrite();
            try
            {
                SetRootNode(LastRestorePoint_);
                ChangedSinceRestorePoint_ = false;
            }
            finally
            {
                EndWrite();
            }
        }

        #endregion

        #region Locks

        /// <summary>
        /// Takes the configuration lock for reading; calls nest.
        /// </summary>
        public void BeginRead()
        {
            Monitor.Enter(Lock_);
            ReadLocks_++;
        }

        /// <summary>
        /// Releases a read lock of this thread.
        /// </summary>
        public void EndRead()
        {
            if (ReadLocks_ == 0)
                throw new InvalidOperationException("The configuration is not locked for reading by this thread.");
            ReadLocks_--;
            Monitor.Exit(Lock_);
        }

        /// <summary>
        /// Takes the configuration lock for writing; calls nest.
        /// </summary>
        public void BeginWrite()
        {
            Monitor.Enter(Lock_);
            WriteLocks_++;
        }

        /// <summary>
        /// Releases a write lock of this thread.
        /// </summary>
        public void EndWrite()
        {
            if (WriteLocks_ == 0)
                throw new InvalidOperationException("The configuration is not locked for writing by this thread.");
            WriteLocks_--;
            Monitor.Exit(Lock_);
        }

        /// <summary>
        /// Gets whether this thread holds a read lock (Read) or a write lock (Write).
        /// </summary>
        public bool HasLock(bool Read, bool Write)
        {
            return (Read && ReadLocks_ > 0) || (Write && WriteLocks_ > 0);
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> unless this thread holds a read lock (Read)
        /// or a write lock (Write).
        /// </summary>
        public void VerifyAccess(bool Read, bool Write)
        {
            if (!HasLock(Read, Write))
                throw new InvalidOperationException("The configuration is not locked by this thread.");
        }

        /// <summary>
        /// Releases all write locks of this thread, so other threads can use the configuration while
        /// a modal dialog runs.
        /// </summary>
        /// <returns>The number of write locks released, for <see cref="RestoreWriteLocks"/>.</returns>
        public int ReleaseWriteLocks()
        {
            int count = WriteLocks_;
            while (WriteLocks_ > 0)
                EndWrite();
            return count;
        }

        /// <summary>
        /// Takes again the write locks released by <see cref="ReleaseWriteLocks"/>.
        /// </summary>
        public void RestoreWriteLocks(int Count)
        {
            for (int i = 0; i < Count; i++)
                BeginWrite();
        }

        #endregion

        #region Restore points

        private static string Now()
        {
            return DateTime.Now.ToString(TimestampFormat, CultureInfo.InvariantCulture);
        }

        private void AddElement(XmlElement Parent, string Name, string Text)
        {
            XmlElement element = History_.CreateElement(Name);
            element.InnerText = Text;
            Parent.AppendChild(element);
        }

        /// <summary>
        /// Writes a state to a new restore point file and lists it under Parent.
        /// </summary>
        private XmlElement AddRestorePoint(XmlElement Parent, string Description, ConfigurationNode State)
        {
            string file = Path.Combine(RestorePointFolder_, Session_["Timestamp"].InnerText + "_" + (++RestorePointCount_) + ".xml");
            WriteConfigurationFile(State, file);
            XmlElement element = History_.CreateElement("RestorePoint");
            AddElement(element, "XmlFile", file);
            AddElement(element, "Timestamp", Now());
            AddElement(element, "Description", Description);
            Parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Removes a restore point element, with the restore points nested in it, and their files.
        /// </summary>
        private void RemoveRestorePoint(XmlElement Element)
        {
            foreach (XmlNode file in Element.SelectNodes("descendant-or-self::RestorePoint/XmlFile"))
                File.Delete(file.InnerText);
            Element.ParentNode.RemoveChild(Element);
        }

        /// <summary>
        /// Gets the element new restore points go to: the session, or the element of the innermost
        /// level, made now for levels that have none yet.
        /// </summary>
        private XmlElement CurrentRestorePointParent()
        {
            XmlElement parent = Session_;
            foreach (Level level in Levels_)
            {
                if (level.Element == null)
                    level.Element = AddRestorePoint(parent, level.Name, level.Base);
                parent = level.Element;
            }
            return parent;
        }

        /// <summary>
        /// Makes a restore point of the configuration, if it has changed since the last one.
        /// </summary>
        public void MakeRestorePoint(string Description)
        {
            BeginWrite();
            try
            {
                if (!ChangedSinceRestorePoint_ || ShuttingDown_)
                    return;
                AddRestorePoint(CurrentRestorePointParent(), Description, RootNode_);
                History_.Save(HistoryFile_);
                LastRestorePoint_ = RootNode_.Clone();
                ChangedSinceRestorePoint_ = false;
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Starts a restore point level: the changes made until <see cref="PopRestorePoint"/> can be
        /// rolled back as a whole.
        /// </summary>
        public void PushRestorePoint(string Name)
        {
            BeginWrite();
            try
            {
                Level level = new Level();
                level.Name = Name;
                level.Base = RootNode_.Clone();
                level.Pending = ChangedSinceRestorePoint_;
                Levels_.Add(level);
                LastRestorePoint_ = level.Base;
                ChangedSinceRestorePoint_ = false;
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Ends the innermost restore point level.
        /// </summary>
        /// <param name="Rollback">True returns to the state when the level was pushed and drops its
        /// restore points; false keeps the changes.</param>
        public void PopRestorePoint(bool Rollback)
        {
            BeginWrite();
            try
            {
                Level level = Levels_[Levels_.Count - 1];
                Levels_.RemoveAt(Levels_.Count - 1);
                if (Rollback)
                {
                    SetRootNode(level.Base);
                    LastRestorePoint_ = level.Base;
                    ChangedSinceRestorePoint_ = level.Pending;
                    if (level.Element != null)
                    {
                        RemoveRestorePoint(level.Element);
                        History_.Save(HistoryFile_);
                    }
                }
                else
                {
                    if (level.Element == null)
                        ChangedSinceRestorePoint_ |= level.Pending;
                    if (level.Changed && Levels_.Count > 0)
                        Levels_[Levels_.Count - 1].Changed = true;
                }
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Returns to the state when the innermost level was pushed, keeping the level open.
        /// </summary>
        /// <param name="Name">The name of the level.</param>
        public void UndoRestorePointLevel(string Name)
        {
            BeginWrite();
            try
            {
                Level level = Levels_[Levels_.Count - 1];
                SetRootNode(level.Base);
                LastRestorePoint_ = level.Base;
                ChangedSinceRestorePoint_ = level.Pending;
                level.Changed = false;
                if (level.Element != null)
                {
                    RemoveRestorePoint(level.Element);
                    level.Element = null;
                    History_.Save(HistoryFile_);
                }
            }
            finally
            {
                EndWrite();
            }
        }

        /// <summary>
        /// Gets whether the configuration has changed within the innermost level (or, with no
        /// level, since the last restore point).
        /// </summary>
        public bool HasChangedInThisRestorePointLevel()
        {
            if (Levels_.Count > 0)
                return Levels_[Levels_.Count - 1].Changed;
            return ChangedSinceRestorePoint_;
        }

        /// <summary>
        /// Gets the restore point sessions of the history, one per run of the application.
        /// </summary>
        public IEnumerable<RestorePointSession> RestorePointSessions
        {
            get
            {
                foreach (XmlElement element in History_.DocumentElement.SelectNodes("RestorePointSession"))
                {
                    RestorePointSession session = new RestorePointSession();
                    session.Load(element);
                    yield return session;
                }
            }
        }

        /// <summary>
        /// Returns the configuration to a restore point; this is a change and makes a restore point.
        /// </summary>
        public void Restore(RestorePoint RestorePoint)
        {
            BeginWrite();
            try
            {
                SetRootNode((ConfigurationNode)RestorePoint.GetRootNode());
                MarkChanged();
                MakeRestorePoint("Restore: " + RestorePoint.Description);
                TriggerConfigurationChanged();
            }
            finally
            {
                EndWrite();
            }
        }

        #endregion

        #region Recovery

        /// <summary>
        /// Gets whether the last run ended without shutting down, leaving restore points that
        /// <see cref="Recover"/> can load.
        /// </summary>
        public bool ClosedDownIncorrectly
        {
            get { return RecoverySession_ != null; }
        }

        /// <summary>
        /// Loads the last restore point of the run that ended without shutting down.
        /// </summary>
        public void Recover()
        {
            RestorePointSession session = new RestorePointSession();
            session.Load(RecoverySession_);
            RestorePoint last = session.GetLastChildRestorePoint();
            DiscardRecovery();
            Restore(last);
        }

        /// <summary>
        /// Drops the restore points of the run that ended without shutting down from recovery.
        /// </summary>
        public void DiscardRecovery()
        {
            AddElement(RecoverySession_, "StopTime", Now());
            History_.Save(HistoryFile_);
            RecoverySession_ = null;
        }

        #endregion

        #region Import and export

        /// <summary>
        /// Exports the configuration to a file for cloning onto another system.
        /// </summary>
        public void ExportConfiguration(string FileName)
        {
            new ExportImportConfiguration(this, FileName).Export(true);
        }

        /// <summary>
        /// Exports the configuration to a backup file.
        /// </summary>
        public void BackupConfiguration(string FileName)
        {
            new ExportImportConfiguration(this, FileName).Export(false);
        }

        /// <summary>
        /// Imports an exported configuration.
        /// </summary>
        /// <exception cref="ImportConfigurationInvalidFileException">The file is not an unchanged export.</exception>
        public void ImportConfiguration(string FileName)
        {
            new ExportImportConfiguration(this, FileName).Import();
        }

        #endregion

        #region Shutdown

        /// <summary>
        /// Called when the shutdown of the application starts.
        /// </summary>
        public void StartingShutdown()
        {
            ShuttingDown_ = true;
        }

        /// <summary>
        /// Called once the plugins are closed; no restore points are made from now on.
        /// </summary>
        public void BeginShutdown()
        {
            ShuttingDown_ = true;
        }

        /// <summary>
        /// Ends the session: saves the configuration if asked, and marks the session as shut down
        /// (a session with no restore points is dropped from the history).
        /// </summary>
        public void Shutdown(bool Save)
        {
            if (Save)
                this.Save();
            if (Session_["RestorePoint"] == null)
                Session_.ParentNode.RemoveChild(Session_);
            else
                AddElement(Session_, "StopTime", Now());
            History_.Save(HistoryFile_);
        }

        #endregion
    }
}
