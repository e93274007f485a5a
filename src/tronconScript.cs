using UnityEngine;

public class tronconScript : MonoBehaviour
{
		Color objectColor;
		MelmefenManager m_melmefenManager;
		public float highlightStrength = 1.5f;

		// Use this for initialization
		void Start ()
		{
				m_melmefenManager = (MelmefenManager)Camera.main.GetComponent ("MelmefenManager");
				Transform controller = m_melmefenManager.m_controller;
				// The controller must not collide with road sections, or it would be pushed off
				// the spot it is moved to.
				Physics.IgnoreCollision(transform.collider, controller.collider);
				objectColor = this.renderer.material.color;
		}

		void OnMouseOver ()
		{
				float colorR = objectColor.r * highlightStrength;
				float colorG = objectColor.g * highlightStrength;
				float colorB = objectColor.b * highlightStrength;
				
				gameObject.renderer.material.color = new Color (colorR, colorG, colorB);
		}

		void OnMouseExit ()
		{
				gameObject.renderer.material.color = objectColor;
		}

		void OnMouseDown ()
		{
				//* On clic sur la route cela envoie la capsule en travaux
				m_melmefenManager = (MelmefenManager)Camera.main.GetComponent ("MelmefenManager");
				Transform controller = m_melmefenManager.m_controller;

				//We want the controller to show up a bit over the map
				float posX = transform.position.x + 0.25f;
				float posY = transform.position.y;
				float posZ = transform.position.z+ 0.25f;
				
				float rotX = 0;
				float rotY = 180;
				
				//We rotate the controller if it is an intersetion 90°
				if (transform.tag == "orient90") {
						rotY = 90;
				}
				//We rotate the controller and change its height if it is a step
				if (transform.tag == "stairsUp") {
						rotX = 340;
						rotY = 90;
				}
				if (transform.tag == "stairsDown") {
						rotX = 40 ;
						rotY = 90;
				}
				
				//We move the controller on the selected point
				if (controller != null) {
						controller.position = new Vector3 (posX, posY, posZ);
						controller.rotation = Quaternion.Euler (rotX, rotY, 0);
				}
		}
}
