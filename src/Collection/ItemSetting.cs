/*
 * Lazily loads the item table from Resources into a static map keyed by ID. Every public accessor
 * calls InitSetting first. Loading also appends each item to the ItemSettingList of every stage
 * with a positive drop level. Those stage lists are therefore filled only as a side effect of the
 * first access. If the file is missing, the map stays empty but non-null, so loading is never
 * retried.
 */
using SyreVik.Util;
using System.Collections.Generic;
using UnityEngine;
using Game;


namespace Collection
{
    public class ItemSetting
    {
        public string       ID;
        public string       SpriteName                      = string.Empty;
        public Dictionary<string, int> StageDropLevelMap    = new Dictionary<string, int>();

        private static Dictionary<string, ItemSetting> s_SettingMap     = null;


        public static void InitSetting()
        {
            if (s_SettingMap == null)
                InitSettingMap();
        }

        public static int GetItemSettingCount()
        {
            InitSetting();
            return s_SettingMap.Count;
        }

        public static ItemSetting GetItemSetting(string inID)
        {
            InitSetting();
            ItemSetting theItemSetting = null;
            // Unknown IDs yield null; a null inID throws.
            s_SettingMap.TryGetValue(inID, out theItemSetting);
            return theItemSetting;
        }

        private static void InitSettingMap()
        {
            s_SettingMap = new Dictionary<string, ItemSetting>();

            TextAsset theFile = Resources.Load("Tables/ItemSetting") as TextAsset;
            if (theFile == null)
                return;

            List<StageSetting> stageList = StageSetting.GetAllSetting();
            DataTable theTable = new DataTable(theFile.text);
            for (int i = 0; i < theTable.RecordCount; ++i)
            {
                ItemSetting eachset = new ItemSetting();
                eachset.ID = theTable.GetData(i, "ID");
                // Rows without an ID are skipped.
                if (string.IsNullOrEmpty(eachset.ID))
                    continue;

                eachset.SpriteName = theTable.GetData(i, "SpriteName");
               
                foreach (StageSetting stage in stageList)
                {
                    // Each stage's ID names a column; a value of zero or less means no drop on
                    // that stage.
                    int dropLevel = theTable.GetIntData(i, stage.ID);
                    if (dropLevel > 0)
                    {
                        eachset.StageDropLevelMap[stage.ID] = dropLevel;
                        stage.ItemSettingList.Add(eachset);
                    }
                }

                // A duplicate ID throws here and leaves a partly filled map that will not reload.
                s_SettingMap.Add(eachset.ID, eachset);
            }
        }


        public static List<ItemSetting> GetAllSetting()
        {
            InitSetting();

            // A fresh list, so callers can change it without touching the map.
            List<ItemSetting> theList = new List<ItemSetting>();
            theList.AddRange(s_SettingMap.Values);
            return theList;
        }
    }
}
