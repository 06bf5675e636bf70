namespace Application.Core.MvvmApp.Utils
{
    /// <summary>
    /// None is zero, the default when a dialog gives no answer.
    /// </summary>
    public enum DialogResult
    {
        None,
        Cancel,
        Ok,
        Save,
        DontSave,
        Yes,
        No,
        Close,
        Stop
    }

    /// <summary>
    /// Selects which prepared dialog to show; the answer comes back as a DialogResult.
    /// </summary>
    public enum DialogType
    {
        YesNo,

        DiscardCurrentConfiguration,

        RemoveItems,

        ImportedConfiguration,

        StopEventsListening,

        //Raised when trying to get configuration which is not compatible with given device
        //(not only configuration format, but also device firmware version might be to low)
        FirmwareIncompatibleConfiguration,

        //Raised when firmware update is incompatible
        FirmwareUpdateIncompatible,

        //Opens the write configuration dialog from the main menu
        WriteConfiguration
    }
}
