/*
 * Two display modes, Normal and Import, held by IPresenter.DisplayMode.
 */
namespace Updater.Manager.Enums
{
    public enum DisplayMode
    {
        Normal,
        Import,
    }
}
