/*
 * Keeps the player's data and the factories' data as JSON files in the persistent data folder.
 */
using System.IO;
using UnityEngine;

namespace EvnoTra.SMS
{
    public static class SaveManager
    {
        private const string PlayerFile = "player.json";
        private const string FactoriesFile = "factories.json";

        public static void Save(PlayerData player, FactoriesData factories)
        {
            // Each save overwrites both files. JsonUtility writes the serialisable fields of the
            // two data objects.
            File.WriteAllText(FilePath(PlayerFile), JsonUtility.ToJson(player));
            File.WriteAllText(FilePath(FactoriesFile), JsonUtility.ToJson(factories));
        }

        public static PlayerData LoadPlayer()
        {
            return Load<PlayerData>(PlayerFile);
        }

        public static FactoriesData LoadFactories()
        {
            return Load<FactoriesData>(FactoriesFile);
        }

        public static void Delete()
        {
            // File.Delete does nothing when the file is absent, so a reset without a save goes
            // through.
            File.Delete(FilePath(PlayerFile));
            File.Delete(FilePath(FactoriesFile));
        }

        private static T Load<T>(string file) where T : class
        {
            // A missing file yields null, which GameManager takes as no save.
            if (!File.Exists(FilePath(file)))
            {
                return null;
            }
            return JsonUtility.FromJson<T>(File.ReadAllText(FilePath(file)));
        }

        private static string FilePath(string file)
        {
            // Files sit in Application.persistentDataPath, which keeps them across app restarts.
            return Path.Combine(Application.persistentDataPath, file);
        }
    }
}
