/*
 * Portrait marker on the level-select screen. It holds a visual whose material texture can be
 * swapped, plus white and black TextMeshes that always show the same text. SetLevel stores a level
 * and moves the portrait next to the object named "Button_" plus LevelSelectManager's string for
 * that level. OnEventMouseUp forwards a click to eventOnClick with this portrait and 0.
 */
using UnityEngine;

public class Portrait : MonoBehaviour
{			
		public GameObject portrait;
		
		private int level;
		
		public EventHandler eventOnClick;
		
		//size TextMesh
		public TextMesh textWhite;
		public TextMesh textBlack;
		
		
		//init
		void Start ()
		{
		}

		public GameObject GetVisual ()
		{
				return portrait;
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
		
		public void SetText (string txt)
		{
				textWhite.text = txt;
				textBlack.text = txt;
		}
		
		public void SetTextEnable (bool b)
		{
				textWhite.gameObject.SetActive(b);
				textBlack.gameObject.SetActive(b);
		}
		
		public void OnEventMouseUp ()
		{
				if (eventOnClick != null)
						eventOnClick(this, 0);
		}

		public void SetLevel (int _level)
		{
				level = _level;
				UpdatePosition();
		}
		
		public void SetTexture (Texture tex)
		{
				portrait.renderer.material.mainTexture = tex;
		}
		
		public int GetLevel ()
		{
				return level;
		}
		
		/// <summary>
		/// The object is cast with `as`, so an object that is not a Texture sets a null texture.
		/// </summary>
		public void OnPortraitTextureUpdate (Object o, int e)
		{
				Texture tex = o as Texture;
			
				SetTexture(tex);
		}
		
		
		
		public void UpdatePosition()
		{
			
				// The portrait is activated before the lookup, so it is shown even when no
				// matching button is found.
				gameObject.SetActive(true);
				
				string str = "Button_" + LevelSelectManager.GetStringLevel(GetLevel());
				GameObject buttonLevel = GameObject.Find(str);
				if (buttonLevel != null)
				{
						transform.position = new Vector3(buttonLevel.transform.position.x, buttonLevel.transform.position.y, transform.position.z);
					// Offsets the portrait toward the centre and down. Example: a button at (2, 1)
					// places it at (1.5, 0.25), and a button at (-2, 1) places it at (-1.5, 0.25).
					if (transform.position.x > (0))
						transform.Translate(-0.5f, -0.75f, 0);
					else
						transform.Translate(0.5f, -0.75f, 0);
				}else{
					Debug.Log("Cant find level");
				}
		}
}
