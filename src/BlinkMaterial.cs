using UnityEngine;


	public class BlinkMaterial : MonoBehaviour
	{
		public float speed;

		private bool appear;
		private bool disappear;
		private float val;

		void Start ()
		{
			appear = true;
			disappear = false;
		}

		/// <summary>
		/// Alpha ping-pongs between 0 and 1 at speed per second. For example, speed 2 gives half a
		/// second each way.
		/// </summary>
		void Update()
		{
			Material mat = renderer.material;
			if(appear)
			{
				val += Time.deltaTime * speed;
				// The clamped endpoint is not written on this frame; the next frame moves back
				// from it.
				if(val > 1.0f)
				{
					appear = false;
					disappear = true;
					val = 1.0f;
				}
				else
				{
					mat.color = new Color(1,1,1, val);
				}
			}
			else if(disappear)
			{
				val -= Time.deltaTime * speed;
				if(val < 0.0f)
				{
					appear = true;
					disappear = false;
					val = 0.0f;
				}
				else
				{
					mat.color = new Color(1,1,1, val);
				}
			}
		}
	}
