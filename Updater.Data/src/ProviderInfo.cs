/*
 * Holds one configured provider's settings: its name, the assembly file loaded for it, and a data
 * path, all set only by the constructor.
 */
namespace Updater.Data
{
    public class ProviderInfo
    {
        public ProviderInfo(string name, string assembly, string dataPath)
        {
            Name = name;
            Assembly = assembly;
            DataPath = dataPath;
        }

        public string Name { get; private set; }
        public string Assembly { get; private set; }
        public string DataPath { get; private set; }
    }
}
