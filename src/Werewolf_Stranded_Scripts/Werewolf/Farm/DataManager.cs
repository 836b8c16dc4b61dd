using System.Text.Json;
using UnityEngine;

namespace Werewolf.Farm
{
    /// <summary>
    /// Keeps values as JSON of their public fields in PlayerPrefs strings.
    /// </summary>
    public static class DataManager
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static void SaveData<T>(string key, T value)
        {
            PlayerPrefs.SetString(key, JsonSerializer.Serialize(value, options));
        }

        public static T LoadData<T>(string key)
        {
            return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key), options);
        }
    }
}
