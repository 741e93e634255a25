/*
 * Loads sceneName on a click on the GUITexture or a call to OnClick, after playing the button
 * sound. With fadeScreen it first spawns the GUIFadeScreenOff prefab and waits for its FadeScreen
 * to finish.
 */
using UnityEngine;
using System.Collections;

public class OnClickLoadScene : MonoBehaviour
{
	public string sceneName;
	public bool fadeScreen = false;
	
	/// <summary>
	/// Set when a fade exit starts, so later clicks are ignored; the direct load path does not set
	/// it.
	/// </summary>
	private bool startExit = false;
	
	IEnumerator ExitWithFade()
	{
        startExit = true;

        FadeScreen _fade = ((GameObject)GameObject.Instantiate(Resources.Load("GUIFadeScreenOff"))).GetComponent<FadeScreen>();
        while (!_fade.isFinished())
        {
           // Completion is polled every quarter second, so the load can trail the fade by up to
           // 0.25 s.
           yield return new WaitForSeconds(0.25f);
        }
		
        Application.LoadLevel(sceneName);
	}
	
    void Update()
    {
        if (guiTexture == null)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (guiTexture.HitTest(Input.mousePosition))
            {
                OnClick();
            }
        }
    }
	
	public void OnClick()
	{
		if (startExit)
		{
			return;
		}
		
		ButtonMgr.GetInstance().PlaySound();
		if (fadeScreen)
		{
            StartCoroutine(ExitWithFade());
		}
		else
		{
			Application.LoadLevel(sceneName);
		}
	}
}
