/*
 * Tags each grid update with the kind of operation that produced it.
 */
namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    public enum ObserverType
    {
        Upload,
        Install,
        Uninstall,
        DeletePackage
    }
}
