/*
 * Base for managers that react to configuration changes. Activate subscribes to the framework's
 * ConfigurationChanged event, and Freeze/Thaw hold back the handler so that several changes lead
 * to a single ConfigurationChanged call.
 */
using System;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework
{
    public abstract class ManagerBase
    {
        private int FreezeCount;

        public ManagerBase()
        {
            Changed = false;
        }

        /// <summary>
        /// While frozen, a change is only recorded in Changed; otherwise the derived handler runs
        /// at once.
        /// </summary>
        private void ConfigurationManager_ConfigurationChanged(object sender, EventArgs e)
        {
           
            if (FreezeCount != 0)
            {
                Changed = true;
                return;
            }
            ConfigurationChanged();
        }

        protected void Activate()
        {
            FrameworkManagers.ConfigurationManager.ConfigurationChanged += new EventHandler(ConfigurationManager_ConfigurationChanged);
        }
        protected void DeActivate()
        {
            FrameworkManagers.ConfigurationManager.ConfigurationChanged -= new EventHandler(ConfigurationManager_ConfigurationChanged);
        }

        protected abstract void ConfigurationChanged();

        public bool Changed { get; protected set; }


        public void Freeze()
        {
            FreezeCount++;
        }

        /// <summary>
        /// Freeze and Thaw nest: two Freezes and one Thaw leave the count at 1, so nothing fires.
        /// The last Thaw calls ConfigurationChanged once if any change arrived. Changed stays true
        /// until a derived class clears it.
        /// </summary>
        public void Thaw()
        {
            FreezeCount--;
            if (FreezeCount == 0 && Changed)
            {
                ConfigurationChanged();
            }
        }
    }
}
