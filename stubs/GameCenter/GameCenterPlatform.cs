// Stand-in for Unity's Game Center platform (UnityEngine.SocialPlatforms.GameCenter): the achievement reset answers through its callback.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Debug.Log("GameCenter: reset all achievements");
            StandIns.NextFrame.Run(() => callback?.Invoke(true));
        }
    }
}
