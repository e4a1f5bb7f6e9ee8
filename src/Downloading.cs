/*
 * Download state values and the delegates for state-change and failed-connection events.
 */
using XRC_9000_Launcher.DataEncoding;

namespace XRC_9000_Launcher
{
    /// <summary>
    /// Members take implicit values from zero, so an unset field of this type reads IDLE.
    /// </summary>
    public enum DOWNLOAD_STATES
    {
        IDLE,
        GETTING_FILE_HEADER,
        DOWNLOADING,
        DECOMPRESSING,
        COMPLETED,
        ERROR,
        STOPPED,
        NO_DOWNLOAD_NECESSARY,
        NM_VERSION_TOO_OLD
    }

    public delegate void NmDownloadStateChangeHandler(object sender, NmDownloadStateChangeEventArgs args);

    public delegate void NmLauncherConnectionsFailedHandler(object sender, NnmLauncherConnectionsFailedEventArgs args);
}
