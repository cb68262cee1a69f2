// Stand-in for the Game Data Editor plug-in's data store (not rebuilt here): loads the game's data
// file (JSON: item key -> { "schema": name, field: value, ... }) and hands out its items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameDataEditor
{
    public class GDEDataStore
    {
        Dictionary<string, JsonElement> items = new Dictionary<string, JsonElement>();
        List<string> keys = new List<string>();

        public GDEDataStore(string json)
        {
            foreach (JsonProperty item in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                items[item.Name] = item.Value;
                keys.Add(item.Name);
            }
        }

        public List<string> GetKeysBySchema(string schema)
        {
            return keys.Where(k => items[k].GetProperty("schema").GetString() == schema).ToList();
        }

        /// <summary>Makes the data object of type T for the item; false when the item is not there.</summary>
        public bool TryGetCustom<T>(string key, out T data) where T : class
        {
            data = items.ContainsKey(key) ? (T)Activator.CreateInstance(typeof(T), key) : null;
            return data != null;
        }

        /// <summary>The field's value in the file, or null when the item or field is missing.</summary>
        public JsonElement? Get(string key, string field)
        {
            JsonElement item, value;
            return items.TryGetValue(key, out item) && item.TryGetProperty(field, out value) ? value : (JsonElement?)null;
        }
    }
}
