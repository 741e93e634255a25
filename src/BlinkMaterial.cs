/*
 * Fades the renderer material's alpha between 0 and 1 and back again, indefinitely, at speed units
 * per second, with the RGB kept white.
 */
using UnityEngine;


	public class BlinkMaterial : MonoBehaviour
	{
		public float speed;

		private bool appear;
		private bool disappear;
		private float alpha;

		void Start ()
		{
			appear = true;
			disappear = false;
		}

		void Update()
		{
			Material mat = renderer.material;
			if(appear)
			{
				alpha += Time.deltaTime * speed;
				// On the frame alpha passes a limit, it is clamped and the direction flips, but
				// the colour is not written.
				if(alpha > 1.0f)
				{
					appear = false;
					disappear = true;
					alpha = 1.0f;
				}
				else
				{
					mat.color = new Color(1,1,1, alpha);
				}
			}
			else if(disappear)
			{
				alpha -= Time.deltaTime * speed;
				if(alpha < 0.0f)
				{
					appear = true;
					disappear = false;
					alpha = 0.0f;
				}
				else
				{
					mat.color = new Color(1,1,1, alpha);
				}
			}
		}
	}
