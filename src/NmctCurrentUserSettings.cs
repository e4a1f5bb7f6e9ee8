/*
 * Supplies one shared per-user settings object whose storage path comes from CommonPaths.
 */
using System;
using CPFormsControlsLib.General;

namespace XRC_9000_Launcher
{
    /// <summary>
    /// Implements the singleton pattern
    /// </summary>
    public sealed class NmctCurrentUserSettings : CurrentUserSettings
    {
        #region Attributes

        /// <summary>
        /// Passing true makes the Lazy thread-safe, so concurrent first reads still create exactly
        /// one instance.
        /// </summary>
        private static readonly Lazy<NmctCurrentUserSettings> lazy
            = new Lazy<NmctCurrentUserSettings>(() => new NmctCurrentUserSettings(), true);

        #endregion

        #region Properties

        /// <summary>
        /// The instance is exposed as the base type CurrentUserSettings.
        /// </summary>
        public static CurrentUserSettings Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        public override string CurrentUserSettingsPath
        {
            get
            {
                return CommonPaths.CurrentUserSettingsPath;
            }
        }

        #endregion
    }
}
