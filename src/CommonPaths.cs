/*
 * Builds, once at type initialization, the fixed file-system locations the launcher uses. A
 * machine-wide data folder sits under common application data and is named from the application's
 * company and product names, with language and network-manager subfolders beneath it. A per-user
 * folder under the user's documents holds the settings file, and the legacy and current connection
 * data files sit in the machine-wide folder. Nothing here creates folders or files; the fields
 * only hold combined path strings.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XRC_9000_Launcher
{
    public static class CommonPaths
    {
        /// <summary>
        /// Static initializers run in textual order, so this and the two name fields must stay
        /// above ProgramDataPath. Moved below it, they would still be null when Path.Combine runs,
        /// and type initialization would throw.
        /// </summary>
        private static string CommonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        private static String Manufacturer = Application.CompanyName;
        private static String ProductName = Application.ProductName;

        /// <summary>
        /// The public fields are not readonly, but every derived path is combined at
        /// initialization, so reassigning LangPackSubDirName later leaves LangPackPath and
        /// NMLangFileSubDirPath unchanged.
        /// </summary>
        public static String LangPackSubDirName = "Language";
        public static readonly String ProgramDataPath = Path.Combine(CommonApplicationDataFolder, Manufacturer, ProductName);

        public static String LangPackPath = Path.Combine(ProgramDataPath, LangPackSubDirName);

        private static String NMSubDirName = "NetworkManager";
        public static String NMProgramDataPath = Path.Combine(ProgramDataPath, NMSubDirName);    // base NM sub-path
        public static String NMLangFileSubDirPath = Path.Combine(NMProgramDataPath, LangPackSubDirName);

        private static string UserMyDocumentsAppSubfolderName = "GARLEVIK Connect Plus Network Manager";
        public static String UserMyDocumentsPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), UserMyDocumentsAppSubfolderName);

        public static String UserMyDocumentsLangSubfolderName = "User Settings";
        private static string CurrentUserSettingsFolder = Path.Combine(UserMyDocumentsPath, UserMyDocumentsLangSubfolderName);
        /// <summary>
        /// Resolves to the user's documents folder, then the app subfolder, then "User Settings",
        /// then the config file name.
        /// </summary>
        public static string CurrentUserSettingsPath = Path.Combine(CurrentUserSettingsFolder, "NM_UserSettings.config");

        private static String LegacyConnectionsDataFileName = "NewConnectionList.nml";
        public static String LegacyConnectionsDataFilePath = Path.Combine(ProgramDataPath, LegacyConnectionsDataFileName);

        private static String LegacyConnectionGroupsDataFileName = "ConnectionNewGroupList.nml";
        public static String LegacyConnectionGroupsDataFilePath = Path.Combine(ProgramDataPath, LegacyConnectionGroupsDataFileName);

        private static String NmLaunchGroupDataFileName = "Connections.nml";
        /// <summary>
        /// Legacy and current connection files all sit directly in ProgramDataPath, not in the
        /// NetworkManager subfolder.
        /// </summary>
        public static String NmLaunchGroupDataFilePath = Path.Combine(ProgramDataPath, NmLaunchGroupDataFileName);

        private static String ConnectionsDataFileName = "NMCTConnections.nml";
        public static String ConnectionsDataFilePath = Path.Combine(ProgramDataPath, ConnectionsDataFileName);

        private static String ConnectionGroupDataFileName = "NMCTConnectionGroups.nml";
        public static String ConnectionGroupsDataFilePath = Path.Combine(ProgramDataPath, ConnectionGroupDataFileName);
    }
}
