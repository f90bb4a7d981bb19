using System;
using System.IO;

namespace DockStation
{
    /// <summary>
    /// Parameters set before a build, read from the settings file PreBuildConfig.txt (KEY=value lines).
    /// </summary>
    public static class PreBuildConfig
    {
        public enum KEYS
        {
            AD_ID_ADMOB_BANNER,
            AD_ID_ADMOB_INTERSTITIAL,
            AD_TEST_IMEI_NUMBERS,
            AD_INTERSTITIAL_FREQUENCY,
            AD_BANNER_POSITION
        }

        /// <summary>
        /// Settings file, beside the program unless pointed elsewhere.
        /// </summary>
        public static string configPath = Path.Combine(AppContext.BaseDirectory, "PreBuildConfig.txt");

        /// <summary>
        /// Returns the key's value from the settings file, or defaultValue when the file or the key is absent.
        /// </summary>
        public static string GetParameter(KEYS key, Module module, string defaultValue)
        {
            if (!File.Exists(configPath))
                return defaultValue;

            foreach (string line in File.ReadAllLines(configPath))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == key.ToString())
                    return pair[1].Trim();
            }
            return defaultValue;
        }
    }
}
