/*
 * Each frame, keeps this object at the arrowMaster's position raised by arrowY, turned only by the
 * master's yaw so it stays level.
 */
using UnityEngine;

public class arrowPos : MonoBehaviour {
	public float arrowY;
	public Transform arrowMaster;
	
	// Update is called once per frame
	void Update () {
		if (arrowMaster != null) {
			float posX = arrowMaster.position.x;
			float posY = arrowMaster.position.y + arrowY;
			float posZ = arrowMaster.position.z;

			float rotY = arrowMaster.rotation.eulerAngles.y;

			transform.position = new Vector3(posX, posY, posZ);
			transform.rotation = Quaternion.Euler(0,rotY,0);
		}
	}
}
