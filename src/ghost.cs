/*
 * Fades this object's material with camera distance, keeping its colour. Alpha rises linearly
 * between 2 and 10 units and stays fixed outside that range. minOpac is never set, so it is 0.
 */
using UnityEngine;

public class ghost : MonoBehaviour
{
		float distFromCam;
		float opacity;
		float minOpac;
		float minDist = 2.0f;
		float maxDist = 10.0f;
		float maxOpac = 0.6f;

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				distFromCam = Vector3.Distance (this.transform.position, Camera.main.transform.position);
				distFromCam = Mathf.Clamp (distFromCam, minDist, maxDist);
				// For example, at distance 6: (6-2)/(10-2) is 0.5, times 0.6 gives opacity 0.3.
				opacity = ((distFromCam - minDist) / (maxDist - minDist)) * (maxOpac - minOpac) + minOpac;
				float colorR = this.gameObject.renderer.material.color.r;
				float colorG = this.gameObject.renderer.material.color.g;
				float colorB = this.gameObject.renderer.material.color.b;

				this.gameObject.renderer.material.color = new Color (colorR, colorG, colorB, opacity);
		}
}
