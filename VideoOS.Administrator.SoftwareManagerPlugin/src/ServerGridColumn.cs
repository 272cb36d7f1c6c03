/*
 * Columns of the server grid. Code casts a member to int to get a column index, so member order
 * matters.
 */
namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    public enum ServerGridColumn
    {
        Guid,
        CheckMark,
        StatusImage,
        HostName,
        LocalRepository,
        InstalledPackages,
        Authentication,
        Status,
        ImmutableHostId
    }
}
