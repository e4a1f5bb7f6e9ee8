/*
 * Delegate type for callbacks taking a single boolean argument.
 */
namespace XRC_9000_Launcher
{
    public delegate void SaveConnectionHandler(bool b);
}
