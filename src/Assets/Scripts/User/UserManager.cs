/*
 * Stores the player's local progress in PlayerPrefs: the best time and hand count for each stage,
 * an ID per stage, the player name, and item counts. Each key is a stage or item ID with a fixed
 * suffix appended. Reads fall back to 0, or to null for IDs, when nothing has been saved. SetTime
 * keeps only the lowest time. GetCollectionCount checks every item setting against the saved
 * counts.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using SyreVik.Framework;

namespace Assets.Scripts.User
{
    public class UserManager : GameFramework
    {
        /// <summary>
        /// Unity本地中第n关存储的id
        /// </summary>
        private static string IDKey = "_ID";

        /// <summary>
        /// Unity本地中第n关存储的时间
        /// </summary>
        private static string TimeKey = "_Time";

        /// <summary>
        /// Appended to a stage ID, for example "3" becomes "3_HandCount". It is written only
        /// together with the time, so both values describe the same run.
        /// </summary>
        private static string HandCountKey = "_HandCount";
        /// <summary>
        /// Appended to an item ID rather than a stage ID, so item counts have their own keys.
        /// </summary>
        private static string ItemCountKey = "_ItemCount";
        /// <summary>
        /// 获取本地游戏时间
        /// </summary>
        public float GetTime(string inStageID, out int outHandCount)
        {
            outHandCount = PlayerPrefs.GetInt(inStageID + HandCountKey, 0);
            return PlayerPrefs.GetFloat(inStageID + TimeKey, 0);
        }

        /// <summary>
        /// 保存本地游戏时间
        /// </summary>
        public void SetTime(string inStageID, float inTime, int inHandCount)
        {
            int handCount;
            // A stored 0 means no record yet, so any time is saved. Otherwise only a strictly
            // lower time replaces the record: with 42.5 stored, 40 is saved along with its hand
            // count, while 45 leaves both values unchanged.
            if (GetTime(inStageID, out handCount) == 0 || GetTime(inStageID, out handCount) > inTime)
            {
                PlayerPrefs.SetFloat(inStageID + TimeKey, inTime);
                PlayerPrefs.SetInt(inStageID + HandCountKey, inHandCount);
            }
        }

        /// <summary>
        /// 获取本地玩家登入名
        /// </summary>
        public string GetName()
        {
            // The name is saved URL-escaped by SetName and unescaped here, so the two calls must
            // stay paired.
            return UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("Name", string.Empty));
        }

        /// <summary>
        /// 保存本地玩家登入名
        /// </summary>
        public void SetName(string inName)
        {
            PlayerPrefs.SetString("Name", UnityEngine.WWW.EscapeURL(inName));
        }

        /// <summary>
        /// 获取本地游戏ID
        /// </summary>
        public string GetID(string inStageID)
        {
            // Returns null, not an empty string, when no ID has been saved for this stage.
            return PlayerPrefs.GetString(inStageID + IDKey, null);

        }

        /// <summary>
        /// 保存本地游戏ID
        /// </summary>
        public void SetID(string inStageID, string inID)
        {
            PlayerPrefs.SetString(inStageID + IDKey, inID);
        }
        /// <summary>
        /// 获取玩家物品数量
        /// </summary>
        public int GetItemCount(string inItemID)
        {
            return PlayerPrefs.GetInt(inItemID + ItemCountKey, 0);
        }

        /// <summary>
        /// 设定玩家物品数量
        /// </summary>
        public void SetItemCount(string inItemID, int inCount)
        {
            PlayerPrefs.SetInt(inItemID + ItemCountKey, inCount);
        }

        public int GetCollectionCount()
        {
            int collectionCount = 0;
            List<Collection.ItemSetting> setting = Collection.ItemSetting.GetAllSetting();

            foreach (var item in setting)
            {
                // An item counts once if its saved count is positive, whatever the amount, so
                // counts of 3, 0 and 1 give 2.
                if (GetItemCount(item.ID) > 0)
                    collectionCount++;
            }

            return collectionCount;
        }
    }
}
