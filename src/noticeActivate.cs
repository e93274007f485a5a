using UnityEngine;

public class noticeActivate : MonoBehaviour
{

	MelmefenManager m_melmefenManager;
	BraredorGUI m_braredorGUI;
	Notice notice;

	Color[] objectsColors;
	Color objectColor;

	float highlightObject;

	// Use this for initialization
	void Start ()
	{
		//On enregistre chaque sous-section de l'objet un a un car leur couleur respective peut etre differente l'un de l'autre
		objectsColors = new Color [renderer.materials.Length];
		for(int i = 0; i < renderer.materials.Length; i++)
		{
			float colorR = renderer.materials[i].color.r;
			float colorG = renderer.materials[i].color.g;
			float colorB = renderer.materials[i].color.b;
			objectsColors[i] = new Color (colorR, colorG, colorB);
		}

		//Cache les references
		m_melmefenManager = (MelmefenManager)Camera.main.GetComponent("MelmefenManager");
		m_braredorGUI = (BraredorGUI)Camera.main.GetComponent("BraredorGUI");
		
		highlightObject = m_melmefenManager.m_objectsHighlight;

		// Null when the object has no Notice, which makes a click throw in OnMouseDown.
		notice = (Notice)transform.GetComponent("Notice");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	//Lorsque la souris est sur un element / est active
	void OnMouseOver ()
	{
		//Highlight the element
		if(!m_braredorGUI.m_mapRect.Contains (m_melmefenManager.m_mousePos))
		{
			// Reading renderer.materials creates per-object material copies, so other objects
			// sharing a material are not tinted.
			for(int i = 0; i < renderer.materials.Length; i++)
			{
				float colorR = objectsColors[i].r * highlightObject;
				float colorG = objectsColors[i].g * highlightObject;
				float colorB = objectsColors[i].b * highlightObject;

				gameObject.renderer.materials[i].color = new Color (colorR, colorG, colorB);
			}
		}

		// Set even over the map so the manager knows the cursor is on an object.
		m_melmefenManager.m_mouseOverObj = true;

	}
	
	//Quand la souris ne survole plus l'element
	void OnMouseExit ()
	{
		// Leaving restores the colours, even over the map, as the doors do.
		for(int i = 0; i < renderer.materials.Length; i++)
		{
			float colorR = objectsColors[i].r;
			float colorG = objectsColors[i].g;
			float colorB = objectsColors[i].b;

			gameObject.renderer.materials[i].color = new Color (colorR, colorG, colorB);
		}
		m_melmefenManager.m_mouseOverObj = false;
	}

	//Quand la capsule clique sur l'element
	void OnMouseDown ()
	{
		// Set before the map test so a click through the map still counts as over an object.
		m_melmefenManager.m_mouseOverObj = true;
		if (!m_braredorGUI.m_mapRect.Contains (m_melmefenManager.m_mousePos)) {
			//Show informations of the element
			m_melmefenManager.assignNoticeData (transform, notice);
			m_braredorGUI.m_noticeOpen = true;
			m_braredorGUI.m_currentNotice = notice;
			// Each new notice opens scrolled to the top.
			m_braredorGUI.m_textScrollPosition.y = 0;
			// An object not yet listed is added at the front of both lists, which keeps the two
			// lists aligned by index.
			if (!m_braredorGUI.m_depictList.Contains (notice.m_depictImg)) {
					m_braredorGUI.m_onceSelected.Insert (0,transform);
					m_braredorGUI.m_depictList.Insert (0,notice.m_depictImg);
			} else {
					// Already listed objects are moved to the front instead of added twice.
					m_braredorGUI.depictOnTop (transform);
			}

		}
	}
}
