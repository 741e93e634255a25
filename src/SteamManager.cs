#if UNITY_WEBPLAYER&&!UNITY_EDITOR
#define DISABLESTEAMWORKS
#endif
using UnityEngine;

#if !DISABLESTEAMWORKS

internal class SteamManager : MonoBehaviour {
}
#endif
