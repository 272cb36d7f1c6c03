using System;
using ManagementServer;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Dialog
{
    /// <summary>
    /// Adds the servers that a management server manages, each with the local repository of the dialog. The
    /// servers already in the configuration are left out with a warning; a management server that cannot be
    /// reached gives an error and the dialog stays open.
    /// </summary>
    public class AddXPServer : AddServerManually
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddXPServer"/> class.
        /// </summary>
        public AddXPServer()
        {
            this.Name = "AddXPServer";
            this.Text = Plugin.ContextMenuStrings.GetString("AddXPServer", Plugin.Culture).TrimEnd('.');
        }

        /// <summary>
        /// Adds the servers of the management server named by address.
        /// </summary>
        protected override bool AddServers(string address, string localRepository)
        {
            string[] servers;
            try
            {
                servers = ManagementServerClient.GetServers(address);
            }
            catch (Exception)
            {
                ShowError("MsgBoxErrorCouldNotConnectToServer");
                return false;
            }

            bool someExisting = false;
            foreach (string server in servers)
            {
                if (Plugin.SMConfigurationManager.ContainsServer(server))
                {
                    someExisting = true;
                }
                else
                {
                    Plugin.SMConfigurationManager.AddServer(server, localRepository);
                }
            }
            if (someExisting)
            {
                Plugin.QuestionDialogServer.ShowQuestionDialog("Warning", Plugin.LocalizedStrings.GetString("MsgBoxErrorSomeExistingHosts", Plugin.Culture));
            }
            return true;
        }
    }
}
