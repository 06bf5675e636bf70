namespace Application.Core.MvvmApp.ViewModels
{
    /// <summary>
    /// The connection settings dialog; the platform registers its own implementation, which callers
    /// resolve and open as a <see cref="BaseDialogViewModel"/>.
    /// </summary>
    public interface IConnectionSettingsViewModel
    {
    }
}
