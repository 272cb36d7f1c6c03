/*
 * Keeps license validators in a dictionary keyed by each validator's Id, so each can be registered
 * once and later fetched by that id.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework
{
    internal class LicenseManager : ILicenseServer10
    {
        private Dictionary<string, ILicenseValidator10> LicenseValidators =
            new Dictionary<string, ILicenseValidator10>();

        #region ILicenseServer10 Members

        public void RegisterLicenseValidator(ILicenseValidator10 validator)
        {
            // Dictionary.Add throws on a duplicate or null Id, and the indexer below throws
            // KeyNotFoundException for an unknown id.
            LicenseValidators.Add(validator.Id, validator);
        }

        public ILicenseValidator10 this[string id]
        {
            get { return LicenseValidators[id]; }
        }

        #endregion
    }
}
