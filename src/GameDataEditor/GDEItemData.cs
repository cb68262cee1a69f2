/*
 * Backs typed game-data records with PlayerPrefs entries named item key, underscore, field, so
 * item "abc" with field "money" is stored under "abc_money". A getter passes the JSON data's value
 * as the PlayerPrefs default, and when the data has no value it falls back to 0, "" or false.
 * Setters write only PlayerPrefs, so from then on the saved value wins over the data file. The
 * four subclasses expose their fields as properties over these helpers.
 */
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// An item of the data file. Each field is read from PlayerPrefs "Key_field" and falls back to the
    /// data file; setting a field saves it there.
    /// </summary>
    public class GDEItemData
    {
        public string Key;

        public GDEItemData(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Asks the data held by Main.Sington().GetGameDate() for this item's field; a null result
        /// makes each getter use its own empty default.
        /// </summary>
        JsonElement? File(string field)
        {
            return Main.Sington().GetGameDate().Get(Key, field);
        }

        protected int GetInt(string field)
        {
            // The default is read from the data file on every call, even when PlayerPrefs already
            // holds a value, because it is an argument. GetInt32 throws if the data's value is not
            // a number.
            return PlayerPrefs.GetInt(Key + "_" + field, File(field)?.GetInt32() ?? 0);
        }

        protected float GetFloat(string field)
        {
            return PlayerPrefs.GetFloat(Key + "_" + field, File(field)?.GetSingle() ?? 0);
        }

        protected string GetString(string field)
        {
            // GetString throws if the data holds something other than a JSON string.
            return PlayerPrefs.GetString(Key + "_" + field, File(field)?.GetString() ?? "");
        }

        protected bool GetBool(string field)
        {
            // A data-file true becomes the default 1, and false or an absent value becomes 0. Any
            // stored int other than 1 reads as false.
            return PlayerPrefs.GetInt(Key + "_" + field, File(field)?.GetBoolean() == true ? 1 : 0) == 1;
        }

        protected void SetInt(string field, int value)
        {
            PlayerPrefs.SetInt(Key + "_" + field, value);
        }

        protected void SetFloat(string field, float value)
        {
            PlayerPrefs.SetFloat(Key + "_" + field, value);
        }

        protected void SetString(string field, string value)
        {
            PlayerPrefs.SetString(Key + "_" + field, value);
        }

        protected void SetBool(string field, bool value)
        {
            // Writes 1 or 0, which are the two values GetBool expects.
            PlayerPrefs.SetInt(Key + "_" + field, value ? 1 : 0);
        }
    }

    public class GDEUserDataData : GDEItemData
    {
        public GDEUserDataData(string key) : base(key) { }
        /// <summary>
        /// Both currencies are plain ints, so a setter stores exactly the value given, negative
        /// ones included.
        /// </summary>
        public int money { get { return GetInt("money"); } set { SetInt("money", value); } }
        public int gold { get { return GetInt("gold"); } set { SetInt("gold", value); } }
        public int nowlevel { get { return GetInt("nowlevel"); } set { SetInt("nowlevel", value); } }
        public string nowcar { get { return GetString("nowcar"); } set { SetString("nowcar", value); } }
        public float oilAddTime { get { return GetFloat("oilAddTime"); } set { SetFloat("oilAddTime", value); } }
        public float MaxOil { get { return GetFloat("MaxOil"); } set { SetFloat("MaxOil", value); } }
        public float oilUseEmptyTime { get { return GetFloat("oilUseEmptyTime"); } set { SetFloat("oilUseEmptyTime", value); } }
        public float gameOil { get { return GetFloat("gameOil"); } set { SetFloat("gameOil", value); } }
    }

    public class GDECarData : GDEItemData
    {
        public GDECarData(string key) : base(key) { }
        /// <summary>
        /// The unlock flag goes through GetBool, so it counts as unlocked only when the stored or
        /// default value is 1.
        /// </summary>
        public bool isunlcok { get { return GetBool("isunlcok"); } set { SetBool("isunlcok", value); } }
        public string buycarkeykey { get { return GetString("buycarkeykey"); } set { SetString("buycarkeykey", value); } }
        public string buycarneedrealmoney { get { return GetString("buycarneedrealmoney"); } set { SetString("buycarneedrealmoney", value); } }
    }

    public class GDESceneDataData : GDEItemData
    {
        public GDESceneDataData(string key) : base(key) { }
        public bool isunlcok { get { return GetBool("isunlcok"); } set { SetBool("isunlcok", value); } }
        public string paykey { get { return GetString("paykey"); } set { SetString("paykey", value); } }
    }

    public class GDELevelDataData : GDEItemData
    {
        public GDELevelDataData(string key) : base(key) { }
        /// <summary>
        /// Level floats are read through GetFloat, which falls back to 0 when neither PlayerPrefs
        /// nor the data file has a value.
        /// </summary>
        public float Time { get { return GetFloat("Time"); } set { SetFloat("Time", value); } }
        public float g1st { get { return GetFloat("g1st"); } set { SetFloat("g1st", value); } }
        public float g2st { get { return GetFloat("g2st"); } set { SetFloat("g2st", value); } }
        public float g3st { get { return GetFloat("g3st"); } set { SetFloat("g3st", value); } }
        public int nowStars { get { return GetInt("nowStars"); } set { SetInt("nowStars", value); } }
        public int money { get { return GetInt("money"); } set { SetInt("money", value); } }
        public int exmoney { get { return GetInt("exmoney"); } set { SetInt("exmoney", value); } }
        public bool isunlcok { get { return GetBool("isunlcok"); } set { SetBool("isunlcok", value); } }
    }
}
