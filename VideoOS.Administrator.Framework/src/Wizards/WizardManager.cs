/*
 * Keeps a registry of wizard types keyed by their Id; registration goes through the explicit
 * IWizardServer10 method, and lookups return the registered instance or null.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Wizards
{
    public class WizardManager : IWizardServer10
    {
        #region IWizardServer10 Members

        void IWizardServer10.RegisterWizard(IWizardType10 WizardType)
        {
            // Dictionary.Add throws ArgumentException when a wizard with the same Id is already
            // registered.
            WizardTypes.Add(WizardType.Id, WizardType);
        }

        public IWizardType10 GetWizardType(string id)
        {
            if (!WizardTypes.ContainsKey(id))
                return null;
            return WizardTypes[id];
        }

        public IEnumerable<IWizardType10> Wizards
        {
            get { return WizardTypes.Values; }
        }

        #endregion

        Dictionary<string, IWizardType10> WizardTypes = new Dictionary<string, IWizardType10>();
    }
}
