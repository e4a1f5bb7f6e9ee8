// Stand-in for the maker's CPFormsControlsLib: only the base class that the launcher's
// per-user settings derive from.
namespace CPFormsControlsLib.General
{
    public abstract class CurrentUserSettings
    {
        public abstract string CurrentUserSettingsPath { get; }
    }
}
