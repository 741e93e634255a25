using UnityEngine;

#if !DISABLESTEAMWORKS

internal class SteamStatsAndAchievements : MonoBehaviour {
	
}
#endif
