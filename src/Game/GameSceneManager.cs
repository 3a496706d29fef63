/*
 * Holds the stage setting the puzzle reads, falling back in Awake to the first of all settings.
 */
using SyreVik.Framework;

namespace Game
{
    public class GameSceneManager : GameFramework
    {
        public StageSetting NowStageSetting;

        private void Awake()
        {
            if (NowStageSetting == null)
            {
                NowStageSetting = StageSetting.GetAllSetting()[0];
            }
        }
    }
}
