/*
 * Scales the object to CamUtils width and height on start and centres it on the main camera,
 * keeping its own z.
 */
using UnityEngine;

public class Bg : MonoBehaviour {
		/************************************ MONOBEHAVIOR ***************************************/
		void Start () {
				transform.localScale = new Vector3 (CamUtils.GetWidth (), CamUtils.GetHeight (), 1);
				transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);
		}
}
