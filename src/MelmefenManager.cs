using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the display settings, the shared mouse position and the resource folders from which each
/// notice's text and pictures are filled in.
/// </summary>
public class MelmefenManager : MonoBehaviour {

	public float m_doorsHighlight = 1.5f;
	public float m_objectsHighlight = 1.5f;
	public float m_doorsOpeningLag = 1.0f;
	
	public Transform m_mainCam;
	public Transform m_mapCam;
	public Transform m_controller;
	public Transform m_objectsGroup;
	
	public bool m_noticeActive;			// true si une fiche est actuellement utilisée
	
	public Vector2 m_mousePos;
	public bool m_mouseOverObj = false;
	
	public int m_currentQuality;
	
	// Paramètres de carte
	public float m_mapCamWidth = 430f;	// Largeur max de la carte en px
	public float m_mapCamHeight = 120f;	// Hauteur max de la carte en px
	
	// Notice
	public string XMLPath = "notices";
	public string imagesPath = "images";
	public string depictImagesPath = "depictImages";
	
	
	void Awake() {
		m_currentQuality = QualitySettings.GetQualityLevel();
		AntialiasingAsPostEffect m_aaCmp = m_mainCam.GetComponent<AntialiasingAsPostEffect>();
		AmbientObscurance m_aoCmp = m_mainCam.GetComponent<AmbientObscurance>();
		
		// Quality levels below 3 turn off both camera post effects; both components must be on the
		// main camera or this throws.
		if (m_currentQuality < 3) {
			m_aaCmp.enabled = false;
			m_aoCmp.enabled = false;
		}
		
	}
	
	
	
	void Update () {
		// Mouse position is flipped to a top-left origin so it can be tested directly against GUI
		// rectangles in OnGUI.
		m_mousePos = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y );

	}
	
	public void assignNoticeData ( Transform melmefenObject, Notice notice ) {
		string noticeName = notice.m_noticeName;
		
		if ( noticeName != null ) {
			
			// Loads the XML text for the notice from XMLPath/noticeName; this must run before the
			// images loop, which reads m_imagesNames.
			NoticeXML.loadFile( XMLPath + "/" + noticeName, notice );

			if ( notice.m_imagesNames.Length > 0 ) {
			
				List<Texture2D> textureList = new List<Texture2D>();

				// A name that matches no texture keeps its place with a blank texture, so m_images
				// stays as long as m_imagesNames and the caption arrays.
				foreach ( string name in notice.m_imagesNames ) {

					Texture2D image = Resources.Load( imagesPath + "/" +  noticeName + "/" + name ) as Texture2D;

					if ( image != null ) {
					
						textureList.Add (image);
				
					} else {
						textureList.Add (new Texture2D (1, 1));
					}
				
				}

				notice.m_images = textureList.ToArray();
			}
			
			
			
			Texture2D depict_img = Resources.Load( depictImagesPath + "/" + noticeName ) as Texture2D;
			Texture2D depict_img_hover = Resources.Load( depictImagesPath + "/" + noticeName + "_hover" ) as Texture2D;
		
				// Depiction images set in the inspector are kept; a loaded one fills only an empty
				// slot.
				if ( depict_img != null && notice.m_depictImg == null ) {
					notice.m_depictImg = depict_img;
				}
	
				if ( depict_img_hover != null && notice.m_depictImgHover == null ) {
					notice.m_depictImgHover = depict_img_hover;
				}
			
		}

	}
	
	// lorsqu'on reforme le panneau clicke, supprimmer les données de texte afin de prévenir l'ouverture du mauvais texte
	
	
	public void removeNoticeData ( Transform melmefenObject, Notice notice ) {
		
		string fileName = notice.m_noticeName;

		// Depiction images and titles are kept, so the notice can still show its icon after its
		// text is cleared.
		if ( fileName != null ) {
			notice.m_texte_fr = string.Empty;
			notice.m_texte_de = string.Empty;
			notice.m_texte_en = string.Empty;
			notice.m_imagesNames = null;
			notice.m_images = null;
			notice.m_credits_fr = null;
			notice.m_credits_de = null;
			notice.m_credits_en = null;
			notice.m_lieu = null;
			notice.m_legende_fr = null;
			notice.m_legende_de = null;
			notice.m_legende_en = null;

		}
		
	}
	
}
