/*
 * Four outcomes per IP, passed to IPresenter.SetPackageIdSuccess for display.
 */
namespace Updater.Manager.Enums
{
    public enum PackageIdSuccess
    {
        ReadyToBeUpdated,
        IncompatiblePlayer,
        ManualInitRequired,
        NoTargetPackageSpecified,
    }
}
