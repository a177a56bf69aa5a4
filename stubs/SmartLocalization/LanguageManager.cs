// Stand-in for SmartLocalization's LanguageManager: the texts of one language, read from Resources/Localization/<code>.txt (one key=value a line).
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        public string defaultLanguage = "en";

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage(instance.defaultLanguage);
                }
                return instance;
            }
        }

        /// <summary>A language with no texts shipped leaves the current one in place.</summary>
        public void ChangeLanguage(string languageCode)
        {
            TextAsset asset = Resources.Load("Localization/" + languageCode) as TextAsset;
            if (asset == null)
            {
                Debug.Log("LanguageManager: no texts for language " + languageCode);
                return;
            }
            texts.Clear();
            foreach (string line in asset.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
            }
        }

        /// <summary>An unknown key gives the key itself.</summary>
        public string GetTextValue(string key)
        {
            string value;
            return key != null && texts.TryGetValue(key, out value) ? value : key ?? "";
        }
    }
}
