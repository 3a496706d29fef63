/*
 * Holds per-stage settings read from the Tables/StageSetting text resource, and turns a finishing
 * time into a rank level, a result key and a random drop item. Whichever of GetSettings or
 * GetAllSetting runs first fills the static map, keyed by ID, and item settings are initialised at
 * the same time. A stage counts as timed when Time is above zero. That flag also picks the Time or
 * Comic prefix for its four book names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyreVik.Util;
using Collection;

namespace Game
{
    public class StageSetting
    {

        /// <summary>
        /// Created empty before the table loads, so a missing resource leaves it empty and loading
        /// is not retried.
        /// </summary>
        static private Dictionary<string, StageSetting> s_SettingMap;
        /// <summary>
        /// Returns timed stages when IsTime is true and untimed ones (Time zero or below)
        /// otherwise, in the map's enumeration order.
        /// </summary>
        static public List<StageSetting> GetSettings( bool IsTime )
        {
            if (s_SettingMap == null) InitSettingMap();
            List<StageSetting> result = new List<StageSetting>();
            foreach (StageSetting setting in s_SettingMap.Values)
            {
                if (IsTime == (setting.Time > 0) ) result.Add(setting);
            }

            return result;
        }

        public string ID = string.Empty;

        public int Book1Count;
        public int Book2Count;
        public int Book3Count;
        public int Book4Count;

        public int Time;

        public float ReverseRate;

        /// <summary>
        /// Upper time bounds for each rank, checked in this order by GetEvaluateLevel, so a bound
        /// smaller than the one before it is never reached.
        /// </summary>
        public float RankSSS = 2f;
        public float RankSS = 4f;
        public float RankS = 6f;
        public float RankA = 10f;
        public float RankB = 20f;
        public float RankC = 30f;
        public float RankD = 40f;
        public float RankE = 50f;

        /// <summary>
        /// The prefix depends on whether the stage is timed: Time 30 gives "TimeA_", Time 0 gives
        /// "ComicA_".
        /// </summary>
        public string Book1Name
        {
            get
            {
                if (this.Time > 0) return "TimeA_";
                else return "ComicA_";
            }
        }

        public string Book2Name
        {
            get
            {
                if (this.Time > 0) return "TimeB_";
                else return "ComicB_";
            }
        }

        public string Book3Name
        {
            get
            {
                if (this.Time > 0) return "TimeC_";
                else return "ComicC_";
            }
        }

        public string Book4Name
        {
            get
            {
                if (this.Time > 0) return "TimeD_";
                else return "ComicD_";
            }
        }

        public List<ItemSetting> ItemSettingList = new List<ItemSetting>();

        public int GetBookCount( string inBookName )
        {
            if (inBookName == this.Book1Name) return this.Book1Count;
            if (inBookName == this.Book2Name) return this.Book2Count;
            if (inBookName == this.Book3Name) return this.Book3Count;
            if (inBookName == this.Book4Name) return this.Book4Count;
            // A name matching none of the four falls back to the first book's count.
            return this.Book1Count;
        }

        /// <summary>
        /// Picks uniformly among items whose drop level for this stage is at or above the rank
        /// level for inTime, so a better (lower) level admits more items; returns null if none
        /// qualify.
        /// </summary>
        public ItemSetting GetRandomDropItem(float inTime)
        {
            // With default bounds, inTime 5 gives level 3, so only items with drop level 3 or
            // higher are eligible.
            int level = this.GetEvaluateLevel(inTime);
            List<ItemSetting> list = new List<ItemSetting>();
            foreach (ItemSetting item in this.ItemSettingList)
            {
                if (item.StageDropLevelMap[this.ID] >= level) list.Add(item);
            }

            if (list.Count == 0) return null;

            // The int overload of Range excludes its upper bound, so the index stays inside the
            // list.
            int rand = UnityEngine.Random.Range(0, list.Count);
            return list[rand];
        }

        static private void InitSettingMap()
        {
            s_SettingMap = new Dictionary<string, StageSetting>();
            TextAsset asset = Resources.Load<TextAsset>("Tables/StageSetting");

            if (asset != null)
            {
                DataTable dt = new DataTable(asset.text);
                StageSetting[] result = dt.CreateDataObjectByTable<StageSetting>();
                foreach (StageSetting setting in result)
                {
                    // A repeated ID overwrites the earlier row.
                    s_SettingMap[setting.ID] = setting;
                }
            }
            // Runs even when the stage table resource is missing.
            ItemSetting.InitSetting();
        }

        public int GetEvaluateLevel(float inTime)
        {
            // Zero is treated like a time beyond RankE and gets the worst level.
            if (inTime == 0) return 9;
            if (inTime <= RankSSS) return 1;
            if (inTime <= RankSS) return 2;
            if (inTime <= RankS) return 3;
            if (inTime <= RankA) return 4;
            // For example, 15 fails every bound up to RankA (10) and passes RankB (20), giving
            // level 5, which GetEvaluate turns into "result_5".
            if (inTime <= RankB) return 5;
            if (inTime <= RankC) return 6;
            if (inTime <= RankD) return 7;
            if (inTime <= RankE) return 8;
            return 9;
        }

        public string GetEvaluate(float inTime)
        {
            return "result_" + this.GetEvaluateLevel(inTime);
        }

        static public List<StageSetting> GetAllSetting()
        {
            if (s_SettingMap == null) InitSettingMap();
            List<StageSetting> result = new List<StageSetting>();
            result.AddRange(s_SettingMap.Values);
            return result;
        }

        /// <summary>
        /// Looks for the letter tag after the first character: "TimeC_" finds "C_" at index 4 and
        /// gives blue, and a name matching no tag gets white.
        /// </summary>
        static public Color GetBookColor(string inBookName)
        {
            if (inBookName.IndexOf("A_") > 0) return Color.white;
            if (inBookName.IndexOf("B_") > 0) return new Color(1f, 0f, 1f);
            if (inBookName.IndexOf("C_") > 0) return Color.blue;
            if (inBookName.IndexOf("D_") > 0) return Color.green;
            return Color.white;
        }

        /// <summary>
        /// Sums all four counts, unlike the overload that returns a single book's count.
        /// </summary>
        public int GetBookCount()
        {
            return this.Book1Count + this.Book2Count + this.Book3Count + this.Book4Count;
        }
    }
}
