using System.Resources;

namespace XRC_9000_Launcher
{
    /// <summary>
    /// The launcher's display strings, looked up by key in Translator.resx.
    /// </summary>
    public static class Translator
    {
        public static readonly ResourceManager Lang = new ResourceManager(typeof(Translator));
    }
}
