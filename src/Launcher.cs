namespace XRC_9000_Launcher
{
    public static class Launcher
    {
        /// <summary>
        /// The values are the record type bytes of the saved-connections files.
        /// </summary>
        public enum ConnectionType
        {
            IP = 1,
            SERIAL = 2,
            GROUP = 3
        }
    }
}
