/*
 * Keeps the Software Manager configuration in memory and mirrors it to SoftwareManager.xml under
 * the common application data folder. It holds the repository location, the managed hosts (local
 * repository, DNS name, user, immutable id) and the default credentials. The constructor seeds the
 * default credentials from the current Windows identity, and Initialize then creates the file if
 * it is absent and loads it. Each change rebuilds the affected hosts through
 * HostFactory.WMIServerHost and swaps them into _hostConfigurations, while _fullyQualifiedDNSNames
 * must hold an entry for every host name. Only RemoveServer and ChangeRepository save by
 * themselves, passwords are never written, and load or save failures end in an error dialog
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Xml;
using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Repository;
using VideoOS.SoftwareManager.Core.Utils;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Configuration
{
    /// <summary>
    /// Provides configuration. Initialization is done by plugin.
    /// </summary>
    public class SMConfiguration
    {
        /// <summary>
        /// File name only. Initialize and Save both place it in the CommonApplicationData folder
        /// under OEMUtils.CompanyName and OEMUtils.ProductName.
        /// </summary>
        string confFile = "SoftwareManager.xml";
        RepositoryConfigurations _repositoryConfiguration;
        HostConfigurations _hostConfigurations;
        Credentials _defaultCredentials;
        /// <summary>
        /// Maps each configured host name, as given and as a case-sensitive key, to its lowercased
        /// DNS name. ContainsServer searches the values and Save reads the value for every host, so
        /// every add, rename and removal of a host has to keep this map in step.
        /// </summary>
        Dictionary<string, string> _fullyQualifiedDNSNames = new Dictionary<string, string>();
        /// <summary>
        /// Id of the single current library in _repositoryConfiguration. Guid.Empty means none is
        /// set; Save then writes an empty Repositories element and ChangeRepository has nothing to
        /// remove.
        /// </summary>
        Guid _repositoryID = Guid.Empty;

        /// <summary>
        /// Initializes a new instance of the SMConfiguration class.
        /// </summary>
        public SMConfiguration()
        {
            _repositoryConfiguration = new RepositoryConfigurations();
            _hostConfigurations = new HostConfigurations();
            string username = "";
            string domain = "";

            string[] userNameAndDomain = WindowsIdentity.GetCurrent().Name.Split('\\');
            if (userNameAndDomain.Length > 2)
            {
                username = userNameAndDomain[2];
                domain = userNameAndDomain[0];
            }
            else if (userNameAndDomain.Length > 1)
            {
                username = userNameAndDomain[1];
                domain = userNameAndDomain[0];
            }
            else
            {
                username = userNameAndDomain[0];
            }
            // The password is empty here, and a DefaultCredentials element in the file replaces
            // these credentials during Initialize.
            _defaultCredentials = new Credentials(username, "", domain);
        }

        /// <summary>
        /// Load configuration from file
        /// </summary>
        public void Initialize()
        {
            // Every failure inside, from creating the folder to reading a malformed host entry, is
            // caught below and shown as a load error. Hosts added before the failure stay
            // configured, and later hosts are skipped.
            try
            {
                string configurationFilePath = Path.Combine(OEMUtils.CompanyName, OEMUtils.ProductName);
                configurationFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), configurationFilePath);

                if (!Directory.Exists(configurationFilePath))
                {
                    Directory.CreateDirectory(configurationFilePath);
                }

                string file = Path.Combine(configurationFilePath, confFile);
                // A missing file is first written as an empty skeleton and then read back below
                // like any other file. That adds no hosts and leaves _repositoryID at Guid.Empty.
                if (!File.Exists(file))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                    // Create configuration element
                    XmlElement configElem = doc.CreateElement("Configuration");

                    // Create empty repository element
                    XmlElement repositoryConfElem = doc.CreateElement("Repositories");
                    configElem.AppendChild(repositoryConfElem);

                    // Create empty serverconfiguration element
                    XmlElement serverConfElem = doc.CreateElement("Hosts");
                    configElem.AppendChild(serverConfElem);

                    // Add Configuration to document and save document
                    doc.AppendChild(configElem);
                    doc.Save(file);
                }

                XmlDocument document = new XmlDocument();
                document.Load(file);
                // When present, this element overrides the identity taken in the constructor, with
                // an empty password. A missing Username or Domain attribute throws and ends the
                // load.
                var defaultCredentialsElem = document.SelectSingleNode("Configuration/DefaultCredentials");
                if (defaultCredentialsElem != null)
                {
                    string username = defaultCredentialsElem.Attributes["Username"].InnerText;
                    string domain = defaultCredentialsElem.Attributes["Domain"].InnerText;
                    _defaultCredentials = new Credentials(username, "", domain);
                }
                // Read hosts from configuration
                XmlNodeList hosts = document.SelectNodes("Configuration/Hosts/Host");
                if (hosts != null)
                {
                    foreach (XmlNode host in hosts)
                    {
                        // Name, LocalRepository and QualifiedDNSName are required, and a missing
                        // one throws and stops the load at this host. UserName, DefaultCredentials
                        // and ImmutableHostId are optional.
                        string hostName = host.Attributes["Name"].InnerText;
                        string hostRepositoryLocation = host.Attributes["LocalRepository"].InnerText;
                        string qualifiedDNSName = host.Attributes["QualifiedDNSName"].InnerText;
                        // Add throws on a host name that is already a key. Duplicate Host names in
                        // the file, or a second call to Initialize, therefore end the load with
                        // the error dialog.
                        _fullyQualifiedDNSNames.Add(hostName, qualifiedDNSName.ToLower());

                        // Username including domain, "DOMAIN\USER" or "USER"
                        string user = host.Attributes["UserName"] != null ? host.Attributes["UserName"].InnerText : string.Empty;
                        string[] split = user.Split('\\');
                        string username, domain;
                        // "DOM\admin" gives domain DOM and user admin, and "admin" gives no
                        // domain. "A\B\C" falls to default with both parts empty, which then
                        // selects the default credentials below; the constructor's parsing would
                        // keep the third part instead.
                        switch (split.GetLength(0))
                        {
                            case 1:
                                {
                                    domain = "";
                                    username = user;
                                    break;
                                }
                            case 2:
                                {
                                    domain = split[0];
                                    username = split[1];
                                    break;
                                }
                            default:
                                domain = "";
                                username = "";
                                break;
                        }

                        bool useDefaultCredentials = false;
                        var useDefaultCredentialsAttribute = host.Attributes["DefaultCredentials"];
                        if (useDefaultCredentialsAttribute != null)
                        {
                            // Compared after ToLower, so "True" and "TRUE" also count. Any other
                            // text, or a missing attribute, means explicit credentials.
                            useDefaultCredentials = useDefaultCredentialsAttribute.InnerText.ToLower() == "true";
                        }

                        // A missing attribute makes the indexer return null and InnerText throw.
                        // The catch keeps the empty string, so TryParse fails and a fresh id is
                        // generated, which reaches the file only when Save next runs.
                        string immutableHostIdString = "";
                        try
                        {
                            immutableHostIdString = host.Attributes["ImmutableHostId"].InnerText;
                        }
                        catch
                        {
                            // leave unknown ID
                        }
                        Guid immutableHostId;
                        bool validImmutableHostIdProvided = Guid.TryParse(immutableHostIdString, out immutableHostId);
                        if (!validImmutableHostIdProvided)
                        {
                            immutableHostId = Guid.NewGuid();
                        }

                        ExtendedHostInfo info;

                        // An empty user name falls back to the default credentials even when
                        // DefaultCredentials is false, so a host saved with no user reloads as a
                        // default-credentials host.
                        if (string.IsNullOrEmpty(username) || useDefaultCredentials)
                        {
                            info = new ExtendedHostInfo(hostName, _defaultCredentials, true, immutableHostId);   // Credentials are needed for managing WMI connection
                        }
                        else
                        {
                            info = new ExtendedHostInfo(hostName, username, "", domain, false, immutableHostId);  // Credentials are needed for managing WMI connection
                        }

                        ServerHost server = HostFactory.WMIServerHost(info, hostRepositoryLocation);
                        _hostConfigurations.Add(server);
                    }
                }

                // Read Library from configuration
                XmlNode repository = document.SelectSingleNode("Configuration/Repositories/Path");
                if (repository != null)
                {
                    // Only the first Path element is read. Its library id becomes _repositoryID so
                    // that Save and ChangeRepository can find the library again.
                    SoftwareManager.Core.Repository.Repository library = RepositoryFactory.FileShareRepository(repository.InnerText);
                    _repositoryID = library.ID;
                    _repositoryConfiguration.Add(library);
                }
            }
            catch (System.Exception)
            {
                // Message and caption come from localized resources for Plugin.Culture; the
                // exception itself is not shown.
                string message = Plugin.LocalizedStrings.GetString("MsgBoxErrorLoadingConfiguration", Plugin.Culture);
                string caption = Plugin.LocalizedStrings.GetString("MsgBoxErrorCaption", Plugin.Culture);
                Plugin.QuestionDialogServer.ShowQuestionDialog("Error", new string[] { message, caption });
            }
        }

        /// <summary>
        /// Check if configuration contains server
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public bool ContainsServer(string host)
        {
            // Names are compared case-insensitively here, unlike the case-sensitive keys of
            // _fullyQualifiedDNSNames.
            foreach (Host h in _hostConfigurations)
            {
                if (h.Info.HostName.ToLower().Equals(host.ToLower()))
                {
                    return true;
                }
            }

            IPHostEntry hostEntry = null;
            try
            {
                // This is a blocking network lookup. A name that cannot be resolved is still
                // compared with the stored DNS names below.
                hostEntry = Dns.GetHostEntry(host);
            }
            catch
            {
                //not handled 
            }

            // Matches when the given name resolves to a canonical name already stored, for example
            // a short name whose resolved full name equals a stored value.
            if (hostEntry != null && _fullyQualifiedDNSNames.ContainsValue(hostEntry.HostName.ToLower()))
            {
                return true;
            }

            // The given name, lowercased, can match a stored value directly. This also covers
            // hosts that AddServer stored under their own lowercased name.
            if (_fullyQualifiedDNSNames.ContainsValue(host.ToLower()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add server to configuration
        /// </summary>
        /// <param name="host"></param>
        /// <param name="localRepository"></param>
        public void AddServer(string host, string localRepository)
        {
            IPHostEntry hostEntry = null;
            try
            {
                hostEntry = Dns.GetHostEntry(host);
            }
            catch
            {
                //Ignore if not resolved, use host name directly
            }
            // Add throws, uncaught here, when this exact host name is already a key. In that case
            // the host is not added to _hostConfigurations either.
            if (hostEntry != null)
            {
                _fullyQualifiedDNSNames.Add(host, hostEntry.HostName.ToLower());
            }
            else
            {
                _fullyQualifiedDNSNames.Add(host, host.ToLower());
            }
            // A new host starts on the default credentials with a fresh immutable id. Nothing is
            // saved here; Save has to run to write the host to the file.
            ExtendedHostInfo info = new ExtendedHostInfo(host, _defaultCredentials, true, Guid.NewGuid());  // Credentials are needed for managing WMI connection
            ServerHost server = HostFactory.WMIServerHost(info, localRepository);
            _hostConfigurations.Add(server);
        }

        /// <summary>
        /// Remove server from configuration
        /// </summary>
        /// <param name="hostID"></param>
        public void RemoveServer(Guid hostID)
        {
            // Only the first host with this id has its DNS entry dropped. An unknown id leaves the
            // map alone, but Remove and Save still run.
            foreach (Host host in _hostConfigurations)
            {
                if (host.ID.Equals(hostID))
                {
                    _fullyQualifiedDNSNames.Remove(host.Info.HostName);
                    break;
                }
            }
            _hostConfigurations.Remove(hostID);
            // Saves at once, which also writes any other unsaved change made since the last Save.
            Save();
        }

        /// <summary>
        /// Change repository
        /// </summary>
        /// <param name="repositoryLocation"></param>
        public void ChangeRepository(string repositoryLocation)
        {
            // The new library is created before the old one is removed. If the factory throws, the
            // exception leaves this method and the current repository stays in place.
            SoftwareManager.Core.Repository.Repository repository = RepositoryFactory.FileShareRepository(repositoryLocation);
            // Guid.Empty means no library was loaded or set yet, so there is nothing to remove.
            if (!_repositoryID.Equals(Guid.Empty))
            {
                _repositoryConfiguration.Remove(_repositoryID);
            }
            _repositoryID = repository.ID;
            _repositoryConfiguration.Add(repository);
            Save();
        }

        /// <summary>
        /// Change repository for all host which is different from new repository.
        /// </summary>
        /// <param name="repositoryLocation"></param>
        public void ChangeAllHostRepositories(string repositoryLocation)
        {
            // Hosts are collected first and replaced in a second loop, so _hostConfigurations is
            // not changed while the first loop enumerates it.
            var hostsToChange = new System.Collections.Generic.List<Host>();
            foreach (Host host in _hostConfigurations)
            {
                // Exact, case-sensitive comparison: a path that differs only in letter case still
                // counts as different and is rebuilt.
                if (host.LocalRepository != repositoryLocation)
                {
                    hostsToChange.Add(host);
                }
            }
            foreach (Host host in hostsToChange)
            {
                _hostConfigurations.Remove(host.ID);
                // The existing Info is reused, so the user, credentials flag and immutable id
                // carry over and only the local repository changes. Nothing is saved here.
                ServerHost serverHost = HostFactory.WMIServerHost(host.Info, repositoryLocation);
                _hostConfigurations.Add(serverHost);
            }
        }

        /// <summary>
        /// Change credentials for all hosts which have a different set of credentials from the new
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="useDefaultCredentials"></param>
        public void ChangeAllHostCredentials(string user, string password, bool useDefaultCredentials)
        {
            string username = "";
            string domain = "";

            // Same split as the constructor: "DOM\admin" gives domain DOM and user admin, and with
            // three or more parts the third is the user.
            string[] userNameAndDomain = user.Split('\\');
            if (userNameAndDomain.Length > 2)
            {
                username = userNameAndDomain[2];
                domain = userNameAndDomain[0];
            }
            else if (userNameAndDomain.Length > 1)
            {
                username = userNameAndDomain[1];
                domain = userNameAndDomain[0];
            }
            else
            {
                username = userNameAndDomain[0];
            }

            var hostsToChange = new List<Host>();
            foreach (Host host in _hostConfigurations)
            {
                var existingInfo = host.Info as ExtendedHostInfo;
                // A host is rebuilt when its credentials flag differs, or explicit credentials are
                // wanted and its user differs, or its domain or password differs. The domain and
                // password tests apply even when default credentials are requested. Every host is
                // expected to carry an ExtendedHostInfo here.
                if (existingInfo.DefaultCredentials != useDefaultCredentials ||
                    (!useDefaultCredentials && existingInfo.User != username) || existingInfo.Domain != domain || existingInfo.Password != password)
                {
                    hostsToChange.Add(host);
                }
            }
            foreach (Host host in hostsToChange)
            {
                var existingInfo = host.Info as ExtendedHostInfo;
                // The host's immutable id is kept across the rebuild; a new id is used only when
                // Info is not an ExtendedHostInfo.
                Guid immutableHostId = Guid.NewGuid();
                if (existingInfo != null)
                {
                    immutableHostId = existingInfo.ImmutableHostId;
                }

                _hostConfigurations.Remove(host.ID);
                ExtendedHostInfo info;
                // With default credentials the parsed user and password are not used, and the host
                // shares _defaultCredentials. An explicit password stays in memory only, since
                // Save writes none, and nothing is saved here.
                if (useDefaultCredentials)
                {
                    info = new ExtendedHostInfo(host.Info.HostName, _defaultCredentials, true, immutableHostId);
                }
                else
                {
                    info = new ExtendedHostInfo(host.Info.HostName, username, password, domain, false, immutableHostId);
                }
                ServerHost serverHost = HostFactory.WMIServerHost(info, host.LocalRepository);
                _hostConfigurations.Add(serverHost);
            }
        }

        /// <summary>
        /// Change default credentials
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        public void ChangeDefaultCredentials(string	user, string password)
        {
            string username = "";
            string domain = "";

            string[] userNameAndDomain = user.Split('\\');
            if (userNameAndDomain.Length > 2)
            {
                username = userNameAndDomain[2];
                domain = userNameAndDomain[0];
            }
            else if (userNameAndDomain.Length > 1)
            {
                username = userNameAndDomain[1];
                domain = userNameAndDomain[0];
            }
            else
            {
                username = userNameAndDomain[0];
            }

            // The new default credentials hold the password in memory. Save writes only the user
            // and domain, so after a reload the password is empty again.
            _defaultCredentials = new Credentials(username, password, domain);
            var hostsToChange = new List<Host>();
            // Only hosts flagged as using default credentials are rebuilt, so they pick up the new
            // credentials object. Hosts with explicit credentials are left alone.
            foreach (Host host in _hostConfigurations)
            {
                var existingInfo = host.Info as ExtendedHostInfo;
                if (existingInfo!= null && existingInfo.DefaultCredentials)
                {
                    hostsToChange.Add(host);
                }
            }
            foreach (Host host in hostsToChange)
            {
                var existingInfo = host.Info as ExtendedHostInfo;
                Guid immutableHostId = Guid.NewGuid();
                if (existingInfo != null)
                {
                    immutableHostId = existingInfo.ImmutableHostId;
                }
                _hostConfigurations.Remove(host.ID);
                // Rebuilt with the same host name, immutable id and local repository. Nothing is
                // saved here.
                ExtendedHostInfo info = new ExtendedHostInfo(host.Info.HostName, _defaultCredentials, true, immutableHostId);
                ServerHost serverHost = HostFactory.WMIServerHost(info, host.LocalRepository);
                _hostConfigurations.Add(serverHost);
            }
        }

        /// <summary>
        /// Change host information
        /// </summary>
        /// <param name="hostGuid">id of host to change</param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="repositoryLocation"></param>
        /// <param name="hostName"></param>
        /// <param name="useDefaultCredentials"></param>
        public void ChangeHostInformation(Guid hostGuid, string hostName, string repositoryLocation, string user, string password, bool useDefaultCredentials)
        {
            Host host;
            // An unknown id does nothing: no host is removed or added and no error is raised.
            if (_hostConfigurations.TryGetValue(hostGuid, out host))
            {
                string username = "";
                string domain = "";

                // Parsed the same way as in ChangeAllHostCredentials. When default credentials are
                // requested, the result is not used.
                string[] userNameAndDomain = user.Split('\\');
                if (userNameAndDomain.Length > 2)
                {
                    username = userNameAndDomain[2];
                    domain = userNameAndDomain[0];
                }
                else if (userNameAndDomain.Length > 1)
                {
                    username = userNameAndDomain[1];
                    domain = userNameAndDomain[0];
                }
                else
                {
                    username = userNameAndDomain[0];
                }

                var existingInfo = host.Info as ExtendedHostInfo;
                Guid immutableHostId = Guid.NewGuid();
                if (existingInfo != null)
                {
                    immutableHostId = existingInfo.ImmutableHostId;
                }

                _hostConfigurations.Remove(hostGuid);
                // The comparison is case-sensitive, so a change only in letter case also re-keys
                // the DNS entry and resolves the name again.
                if (host.Info.HostName != hostName)
                {
                    // The DNS names are keyed by host name, so a new name takes the old one's place,
                    // resolved as AddServer resolves it; Save reads it under the new name.
                    _fullyQualifiedDNSNames.Remove(host.Info.HostName);
                    IPHostEntry hostEntry = null;
                    try
                    {
                        hostEntry = Dns.GetHostEntry(hostName);
                    }
                    catch
                    {
                        //Ignore if not resolved, use host name directly
                    }
                    _fullyQualifiedDNSNames.Add(hostName, hostEntry != null ? hostEntry.HostName.ToLower() : hostName.ToLower());
                }
                ExtendedHostInfo info;
                if (useDefaultCredentials)
                {
                    info = new ExtendedHostInfo(hostName, _defaultCredentials, true, immutableHostId);  // Credentials are needed for managing WMI connection
                }
                else
                {
                    info = new ExtendedHostInfo(hostName, username, password, domain, false, immutableHostId);  // Credentials are needed for managing WMI connection
                }
                // The host is rebuilt from the given values, including repositoryLocation, and
                // nothing is saved here.
                ServerHost server = HostFactory.WMIServerHost(info, repositoryLocation);
                _hostConfigurations.Add(server);
            }
        }

        /// <summary>
        /// Save conifguration
        /// </summary>
        public void Save()
        {
            // Rebuilds the whole file from memory, so any element or attribute not written below
            // is dropped. An exception before doc.Save leaves the previous file as it was and
            // shows the save error instead of propagating.
            try
            {
                string configurationFilePath = Path.Combine(OEMUtils.CompanyName, OEMUtils.ProductName);
                configurationFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), configurationFilePath);
                if (!Directory.Exists(configurationFilePath))
                {
                    Directory.CreateDirectory(configurationFilePath);
                }

                string file = Path.Combine(configurationFilePath, confFile);

                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));

                // Create configuration element
                XmlElement configElem = doc.CreateElement("Configuration");

                // Create repository element
                XmlElement repositoryConfElem = doc.CreateElement("Repositories");
                if (!_repositoryID.Equals(Guid.Empty))
                {
                    // The current library has to be a FileShareRepository. Otherwise the cast
                    // gives null, reading Location throws, and the method ends in the save error.
                    SoftwareManager.Core.Repository.FileShareRepository repository = _repositoryConfiguration[_repositoryID] as SoftwareManager.Core.Repository.FileShareRepository;
                    // Create Path element
                    XmlNode repositoryPath = doc.CreateElement("Path");
                    repositoryPath.InnerText = repository.Location;
                    repositoryConfElem.AppendChild(repositoryPath);
                }
                configElem.AppendChild(repositoryConfElem);

                // Create host configuration element
                XmlElement serverConfElem = doc.CreateElement("Hosts");
                foreach (Host host in _hostConfigurations)
                {
                    ServerHost server = (ServerHost)host;
                    var info = host.Info as ExtendedHostInfo;

                    // Create host element
                    XmlNode hostElem = doc.CreateElement("Host");

                    // Create attribute name
                    XmlAttribute nameAttr = doc.CreateAttribute("Name");
                    nameAttr.Value = info.HostName;

                    // Create attribute repository
                    XmlAttribute repositoryAttr = doc.CreateAttribute("LocalRepository");
                    repositoryAttr.Value = host.LocalRepository;

                    // Create attribute for qualified DNS name
                    XmlAttribute qualifiedDNSNameAttr = doc.CreateAttribute("QualifiedDNSName");
                    // Throws KeyNotFoundException when a host name has no DNS entry, which aborts
                    // the whole save. This is why every add and rename also updates
                    // _fullyQualifiedDNSNames.
                    qualifiedDNSNameAttr.Value = _fullyQualifiedDNSNames[info.HostName];
                    
                    // Create attribute username
                    XmlAttribute userAttr = doc.CreateAttribute("UserName");
                    if (!string.IsNullOrWhiteSpace(info.Domain))
                    {
                        userAttr.Value = string.Format("{0}\\{1}", info.Domain, info.User);
                    }
                    else
                    {
                        userAttr.Value = info.User;
                    }

                    // Create attribue indicating whether to use default credentials
                    XmlAttribute defaultCredentialsAttr = doc.CreateAttribute("DefaultCredentials");
                    // Initialize lowercases this value before comparing, so it reads back as
                    // written.
                    defaultCredentialsAttr.Value = info.DefaultCredentials ? "true" : "false";

                    XmlAttribute immutableHostIdAttr = doc.CreateAttribute("ImmutableHostId");
                    // Writing the id keeps a host's immutable id, including one generated in
                    // Initialize for a host without one, the same across reloads.
                    immutableHostIdAttr.Value = info.ImmutableHostId.ToString();

                    // Add attributes to host element
                    hostElem.Attributes.Append(nameAttr);
                    hostElem.Attributes.Append(repositoryAttr);
                    hostElem.Attributes.Append(qualifiedDNSNameAttr);
                    hostElem.Attributes.Append(userAttr);
                    hostElem.Attributes.Append(defaultCredentialsAttr);
                    hostElem.Attributes.Append(immutableHostIdAttr);

                    // Add host to configuration element
                    serverConfElem.AppendChild(hostElem);
                }
                configElem.AppendChild(serverConfElem);
                // Written after Hosts with only the user and domain. Initialize finds it by path,
                // so the element order does not matter.
                var defaultCredentialsElem = doc.CreateElement("DefaultCredentials");
                var usernameAttr = doc.CreateAttribute("Username");
                usernameAttr.Value = _defaultCredentials.User;
                var domainAttr = doc.CreateAttribute("Domain");
                domainAttr.Value = _defaultCredentials.Domain;
                defaultCredentialsElem.Attributes.Append(usernameAttr);
                defaultCredentialsElem.Attributes.Append(domainAttr);
                configElem.AppendChild(defaultCredentialsElem);
                // Add Configuration to document and save document
                doc.AppendChild(configElem);
                doc.Save(file);
            }
            catch (System.Exception)
            {
                string message = Plugin.LocalizedStrings.GetString("MsgBoxErrorSavingConfiguration", Plugin.Culture);
                string caption = Plugin.LocalizedStrings.GetString("MsgBoxErrorCaption", Plugin.Culture);
                Plugin.QuestionDialogServer.ShowQuestionDialog("Error", new string[] { message, caption });
            }
        }

        /// <summary>
        /// Get library
        /// </summary>
        public RepositoryConfigurations Repository
        {
            get { return _repositoryConfiguration; }
        }

        /// <summary>
        /// Get hosts
        /// </summary>
        public HostConfigurations Hosts
        {
            get { return _hostConfigurations; }
        }

        /// <summary>
        /// Get library ID
        /// </summary>
        public Guid RepositoryID
        {
            get { return _repositoryID; }
        }

        /// <summary>
        /// Current default credentials, including any password set by ChangeDefaultCredentials
        /// since the last load.
        /// </summary>
        public Credentials DefaultCredentials
        {
            get
            {
                return _defaultCredentials;
            }
        }
    }
}
