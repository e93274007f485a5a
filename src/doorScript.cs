/*
 * Swings a door between two local yaw angles when clicked and brightens it while hovered. Settings
 * come from the MelmefenManager on the main camera at Start. Clicks and highlights are ignored
 * while the mouse lies inside BraredorGUI's map rectangle, where Update also restores the base
 * colour.
 */
using UnityEngine;
using System.Collections;


public class doorScript : MonoBehaviour
{

		MelmefenManager m_melmefenManager;
		BraredorGUI m_braredorGUI;
		public bool openBool = false;
		public float openRotY = 0.0f;
		public float closedRotY = 90.0f;

		Color objectColor;

		Vector3 openRot;
		Vector3 closedRot;

		float duration;

		float highlightDoor;
	// Use this for initialization
	void Start ()
		{
				//Cache les references
				m_melmefenManager = (MelmefenManager)Camera.main.GetComponent ("MelmefenManager");
				m_braredorGUI = (BraredorGUI)Camera.main.GetComponent ("BraredorGUI");

				// The colour at start is the base that highlights scale from and restore to.
				objectColor = this.renderer.material.color;
			
				openRot = new Vector3 (0, openRotY, 0);
				closedRot = new Vector3 (0, closedRotY, 0);
				openBool = false;
				this.transform.localEulerAngles = closedRot;

				// A lag of zero skips the loop in TurnDoor, so the door snaps to its target.
				duration = m_melmefenManager.m_doorsOpeningLag;

				highlightDoor = m_melmefenManager.m_doorsHighlight;
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (m_braredorGUI.m_mapRect.Contains (m_melmefenManager.m_mousePos)) {
					gameObject.renderer.material.color = objectColor;
			}
		}

		//Lorsque la souris est sur un element / est active
		void OnMouseOver ()
		{
			//Highlight the element
			if (!m_braredorGUI.m_mapRect.Contains (m_melmefenManager.m_mousePos)) {
					// For example, a highlight of 1.5 turns a red of 0.4 into 0.6; this
					// three-value Color has alpha 1.
					float colorR = objectColor.r * highlightDoor;
					float colorG = objectColor.g * highlightDoor;
					float colorB = objectColor.b * highlightDoor;

					gameObject.renderer.material.color = new Color (colorR, colorG, colorB);
			}
		}
		//Quand la souris ne survole plus l'element
		void OnMouseExit ()
		{
				gameObject.renderer.material.color = objectColor;
		}

		//Quand la capsule clique sur la porte
		void OnMouseDown ()
		{
				if (!m_braredorGUI.m_mapRect.Contains (m_melmefenManager.m_mousePos)) {
						if (openBool) {
								StartCoroutine (TurnDoor (openRot, closedRot, duration));
								openBool = false;
				
						} else {
								StartCoroutine (TurnDoor (closedRot, openRot, duration));
								openBool = true;
						}

				}
		}
	
		public IEnumerator TurnDoor (Vector3	 source, Vector3	 target, float lag)
		{
				float startTime = Time.time;
				// The fraction grows from 0 toward 1 over lag seconds; the assignment after the
				// loop lands exactly on target.
				while(Time.time < startTime + lag) {
						this.transform.localEulerAngles = Vector3.Lerp (source, target, (Time.time - startTime) / lag);
						yield return null;
				}
		
				this.transform.localEulerAngles = target;
		}

}
