/*
 * Draws the whole interface on each GUI pass with Unity's immediate-mode GUI: hover-revealed help
 * and mentions tabs, FR/DE buttons, a collapsible map strip at the bottom right, a tab that
 * reopens the sheet, the sheet for the current Notice, and a start menu over everything. Each pass
 * first copies the chosen language's skin styles and the current notice's strings into fields. It
 * then lays out every panel from the screen size and the map size read from MelmefenManager.
 * Fields carry state between passes: the current notice, whether the sheet or its tab is shown,
 * hover results and the scroll position. MouseLook closes the sheet by clearing m_noticeOpen and
 * setting m_noticeOngletOn.
 */
using UnityEngine;
using System.Collections.Generic;

public class BraredorGUI : MonoBehaviour {
	
	/// <summary>
	/// Styles are picked from this skin's customStyles by position, and each language uses its own
	/// indices, so reordering that array changes what is drawn.
	/// </summary>
	public GUISkin m_myskin;
	private MelmefenManager m_melmefenManager;
	
	//GUI Variables
	// Panneau détail
	private Rect m_noticeRect;
	/// <summary>
	/// Recomputed every pass as screen width minus map width and margin, then clamped to the range
	/// 0 to m_noticeWidthMax.
	/// </summary>
	private float m_noticeWidth;
	public float m_noticeWidthMax = 500f;
	private float m_noticeHeight;
	/// <summary>
	/// Width of the icon column at the sheet's left; the title, text and image areas all start at
	/// this x, and icons are stacked at this pitch.
	/// </summary>
	public float m_iconsWidth = 72;
	/// <summary>
	/// How many icon slots fit the screen height: floor(Screen.height / (m_iconsWidth + 10)); with
	/// 768 px and 72, that is floor(9.36) = 9.
	/// </summary>
	private int m_nbOfIcons;
	public float m_margin = 10f;
	/// <summary>
	/// Width left for title, text and images: m_noticeWidth − m_iconsWidth − m_margin.
	/// </summary>
	private float m_infosWidth;
	
	// Titre notice
	private Rect m_titleRect;
	public float m_titleHeight = 50f;
	
	// Infos technique notice
	private Rect m_infosTechRect;
	public float m_infosTechHeight = 50f;
	
	// Infos textes
	private Rect m_textRect;
	/// <summary>
	/// True while the sheet is drawn; the notice tab sets it, and the close button and MouseLook
	/// clear it.
	/// </summary>
	public bool m_noticeOpen;
	/// <summary>
	/// Shows the tab that reopens the sheet; OnGUI forces it off while the sheet is open.
	/// </summary>
	public bool m_noticeOngletOn;
	private float m_textHeight;
	/// <summary>
	/// Cleared while the mouse is over a picture cell, which hides the technical info and text so
	/// the enlarged picture can use that space.
	/// </summary>
	private bool m_textOn = true;
	
	// Images de fond de page
	private Rect m_imageOnfocusRect;
	public float m_legendOnfocusHeight = 100f;
	
	// Barre des images de fond de page
	private Rect m_imagesRect;
	private float m_imagesHeight;
	/// <summary>
	/// Reset to the top whenever another notice is chosen from the icons.
	/// </summary>
	public Vector2 m_textScrollPosition = Vector2.zero;
	
	// Notice Courante
	public Notice m_currentNotice;
	public string m_currentTitle;
	public string m_currentInfosTechText;
	public string m_currentText;
	public Texture2D m_currentDepictImg;
	public Texture2D[] m_currentImages;
	public string[] m_currentCredits;
	public string[] m_currentLieux;
	public string[] m_currentLegendes;
	
	// Image Affichée
	private Texture2D m_imageOnFocus;
	private string m_creditOnFocus;
	private string m_lieu_OnFocus;
	private string m_legendeOnfocus;
	/// <summary>
	/// Always set to the opposite of m_textOn by the picture hit-test.
	/// </summary>
	private bool m_imageOnfocusOn;
	
	// Carte
	public Rect m_mapRect;
	public float m_mapWidthMax = 600f;	// Largeur max de la carte en px
	public float m_mapHeightMax = 200f;	// Hauteur max de la carte en px
	/// <summary>
	/// Both map sizes are copied each pass from MelmefenManager's m_mapCamWidth and m_mapCamHeight.
	/// </summary>
	private float m_mapWidth;
	private float m_mapHeight;
	public float m_planTxtWidth = 50f;
	/// <summary>
	/// Left edge of the map panel: the full map width from the right edge when open, only
	/// m_planTxtWidth when closed.
	/// </summary>
	public float m_mapCamPosX;
	private bool m_mapToggle;
	public GUIStyle m_planImg;
	public GUIStyle m_planImgOpen;
	public GUIStyle m_noticeOngletImg;
	
	// Notice onglet projecteurs
	public List<Transform> m_onceSelected;
	public List<Texture2D> m_depictList;
	
	// Mentions
	private GUIStyle m_mentionOngletStyle;
	/// <summary>
	/// Distance from the right screen edge to the tab's left edge; x is recomputed each pass so the
	/// tab follows window resizes.
	/// </summary>
	public float m_mentionsOngletNegXPos = 120;
	public float m_mentionsOngletWidth = 70;
	public float m_mentionsOngletHeight = 30;
	/// <summary>
	/// Set to 0 while hovered and −10 otherwise, so the idle tab sits 10 px above the screen top.
	/// </summary>
	public float m_mentionsOngletYPos;
	private float m_mentionsOngletXPos;
	
	/// <summary>
	/// The mentions panel is right-aligned with the tab and placed just below it.
	/// </summary>
	public float m_mentionsWidth = 366;
	public float m_mentionsHeight = 640;
	private GUIStyle m_mentionsStyle;
	
	// Aide
	private GUIStyle m_aideOngletStyle;
	
	/// <summary>
	/// Help tab and panel follow the same placement rules as the mentions tab.
	/// </summary>
	public float m_aideOngletNegXPos = 200;
	public float m_aideOngletWidth = 70;
	public float m_aideOngletHeight = 30;
	public float m_aideOngletYPos;
	public float m_aideOngletXPos;
	
	public float m_aideWidth = 207;
	public float m_aideHeight = 320;
	private GUIStyle m_aideStyle;
	
	// Ecran de démarrage et choix de langue
	public bool menuState = true;
	public bool languageTest = true;
	/// <summary>
	/// For this many seconds of Time.time, the help tab and panel are shown without hover.
	/// </summary>
	public float helpDuration = 6f;
	
	public enum Languages {
		french,
		german,
		english
	};
	/// <summary>
	/// Chosen by the start menu or the FR/DE buttons; it is read at the top of each pass.
	/// </summary>
	public Languages language = Languages.french;
	
	#region INITIALISATION
	
	void Awake() {
		// Expects MelmefenManager on the main camera; OnGUI reads its mouse position and map size
		// every frame.
		m_melmefenManager = Camera.main.GetComponent<MelmefenManager>();
	}
	
	/// <summary>
	/// Draws help, mentions, language buttons, map, notice tab, sheet and menu in that order, so
	/// later items cover earlier ones. Hover and toggle fields changed here are read again on the
	/// next pass.
	/// </summary>
	void OnGUI() {
		GUI.skin = m_myskin;
		#region Languages
		// Each branch copies skin styles and the current notice's strings for one language, so a
		// switch shows without reloading the notice.
		if ( language == Languages.french ) {
			
			m_planImg = m_myskin.customStyles[0];
			m_planImgOpen = m_myskin.customStyles[15];
			
			m_noticeOngletImg = m_myskin.customStyles[3];
			m_mentionOngletStyle = m_myskin.customStyles[19];
			m_mentionsStyle = m_myskin.customStyles[22];
			m_aideOngletStyle = m_myskin.customStyles[25];
			m_aideStyle = m_myskin.customStyles[28];
			
			
			if ( m_currentNotice != null ) {
				m_currentTitle = m_currentNotice.m_title_fr;
				m_currentInfosTechText = m_currentNotice.m_infosTech_fr;
				m_currentText = m_currentNotice.m_texte_fr;
				
				m_currentLegendes = m_currentNotice.m_legende_fr;
				m_currentCredits = m_currentNotice.m_credits_fr;
				
			}
		}
		
		if ( language == Languages.german ) {
			
			m_planImg = m_myskin.customStyles[1];
			m_planImgOpen = m_myskin.customStyles[17];
			
			m_noticeOngletImg = m_myskin.customStyles[4];
			
			m_mentionOngletStyle = m_myskin.customStyles[20];
			m_mentionsStyle = m_myskin.customStyles[23];
			
			m_aideOngletStyle = m_myskin.customStyles[26];
			m_aideStyle = m_myskin.customStyles[29];
			
			if ( m_currentNotice != null ) {
				m_currentTitle = m_currentNotice.m_title_de;
				m_currentInfosTechText = m_currentNotice.m_infosTech_de;
				m_currentText = m_currentNotice.m_texte_de;
				
				m_currentLegendes = m_currentNotice.m_legende_de;
				m_currentCredits = m_currentNotice.m_credits_de;
			}
		}
		
		// This branch sets only the map and notice-tab styles. The other styles keep what the last
		// French or German pass set.
		if ( language == Languages.english ) {
			
			m_planImg = m_myskin.customStyles[2];
			m_noticeOngletImg = m_myskin.customStyles[5];
			
			if ( m_currentNotice != null ) {
				m_currentTitle = m_currentNotice.m_title_en;
				m_currentInfosTechText = m_currentNotice.m_infosTech_en;
				m_currentText = m_currentNotice.m_texte_en;
				
				m_currentLegendes = m_currentNotice.m_legende_en;
				m_currentCredits = m_currentNotice.m_credits_en;
			}
			
		}
		#endregion
		
		

		/* ------------------------------
			AIDE HOVER EFFECT
		------------------------------*/
		
		m_aideOngletXPos = Screen.width - m_aideOngletNegXPos;
		
		// The hit-test uses last pass's y (0 or −10), so hovering the visible strip of the raised
		// tab brings it down. The mouse position from MelmefenManager is already top-left based,
		// like GUI coordinates.
		Rect aideOngletRect = new Rect(m_aideOngletXPos, m_aideOngletYPos, m_aideOngletWidth, m_aideOngletHeight);

		if ( aideOngletRect.Contains ( m_melmefenManager.m_mousePos ) ) {
			
			m_aideOngletYPos = 0;

			// Right-aligns the panel with the tab: x = tabX + tabWidth − panelWidth. On a 1024 px
			// screen, tabX = 824, so x = 824 + 70 − 207 = 687, and the panel starts just below the
			// tab at y = 30.
			Rect aideRect = new Rect( m_aideOngletXPos + m_aideOngletWidth - m_aideWidth, m_aideOngletHeight, m_aideWidth, m_aideHeight );
			GUI.Box ( aideRect, string.Empty, m_aideStyle );

		} else {
			
			m_aideOngletYPos = -10f;
			
		}
		
		// Keeps the tab lowered during the opening help period, overriding the hover result.
		if ( Time.time < helpDuration ) {
			m_aideOngletYPos = 0f;
		}
		
		// Built after y is settled, so the tab is drawn where this pass decided.
		Rect aideOngletRect02 = new Rect(m_aideOngletXPos, m_aideOngletYPos, m_aideOngletWidth, m_aideOngletHeight);
		GUI.Box ( aideOngletRect02, string.Empty, m_aideOngletStyle );
		
		// During the opening help period the panel appears below the tab whether or not it is
		// hovered.
		if ( Time.time < helpDuration ) {
			GUI.Box ( aideOngletRect02, string.Empty, m_aideOngletStyle );
			Rect aideRect = new Rect( m_aideOngletXPos + m_aideOngletWidth - m_aideWidth, m_aideOngletHeight, m_aideWidth, m_aideHeight );
			GUI.Box ( aideRect, string.Empty, m_aideStyle );
		}
		
		/* ------------------------------
			MENTIONS HOVER EFFECT
		------------------------------*/
		
		m_mentionsOngletXPos = Screen.width - m_mentionsOngletNegXPos;
		
		// Same hover-drop logic as the help tab, without the timed display.
		Rect mentionsOngletRect = new Rect(m_mentionsOngletXPos, m_mentionsOngletYPos, m_mentionsOngletWidth, m_mentionsOngletHeight);

		if ( mentionsOngletRect.Contains ( m_melmefenManager.m_mousePos ) ) {
			
			m_mentionsOngletYPos = 0;
			
			// On a 1024 px screen: tabX = 1024 − 120 = 904, so the panel x = 904 + 70 − 366 = 608.
			Rect mentionsRect = new Rect(m_mentionsOngletXPos + m_mentionsOngletWidth - m_mentionsWidth, m_mentionsOngletHeight, m_mentionsWidth, m_mentionsHeight );
			GUI.Box ( mentionsRect, string.Empty, m_mentionsStyle );

		} else {
			
			m_mentionsOngletYPos = -10f;
			
		}
		
		Rect mentionsOngletRect02 = new Rect(m_mentionsOngletXPos, m_mentionsOngletYPos, m_mentionsOngletWidth, m_mentionsOngletHeight);
		GUI.Box ( mentionsOngletRect02, string.Empty, m_mentionOngletStyle );
		
		
		/* ------------------------------
			LANGUAGES
		------------------------------*/
		float langButtonsXPos = m_mentionsOngletXPos + m_mentionsOngletWidth + 20;
		// FR sits 20 px right of the mentions tab and DE 25 px after FR; at 1024 px, that is 994
		// and 1019.
		float secondLangPos = langButtonsXPos + 25;
		// Style 31 is the idle button and 32 the active one; the current language's button gets
		// 32.
		GUIStyle frButtonStyle = GUI.skin.customStyles[31];
		GUIStyle deButtonStyle = GUI.skin.customStyles[31];
		
		if ( language == Languages.french ) {
			frButtonStyle = GUI.skin.customStyles[32];
		}
		
		if ( language == Languages.german ) {
			deButtonStyle = GUI.skin.customStyles[32];
		}
		
		Rect frRect = new Rect(langButtonsXPos,0,20,20);
		Rect deRect = new Rect(secondLangPos,0,20,20);

		// The click only changes language; styles and strings follow on the next pass, when the
		// language block runs again.
		if ( GUI.Button ( frRect, "FR", frButtonStyle ) ) {
			language = Languages.french;
		}
		
		if ( GUI.Button ( deRect, "DE", deButtonStyle) ) {
			language = Languages.german;
		}
		
		/* ------------------------------
			MAP
		------------------------------*/
		
		m_mapWidth = m_melmefenManager.m_mapCamWidth;
		m_mapHeight = m_melmefenManager.m_mapCamHeight;

		GUIStyle mapButtonStyle;
		
		// Définir la position et le offset de la caméra cinématique en fonction de la taille du panneau de map

		if ( m_mapToggle ) {

			// Open shows the full map width at the right edge; closed leaves only the
			// m_planTxtWidth strip on screen.
			m_mapCamPosX = Screen.width - m_mapWidth;
			mapButtonStyle = m_planImgOpen;

		} else {

			m_mapCamPosX = Screen.width - m_planTxtWidth;
			mapButtonStyle = m_planImg;

		}
		
		// The group keeps the full map width even when closed, so most of it lies past the right
		// edge. At 1024 px and 50 px wide it starts at 974.
		m_mapRect = new Rect ( m_mapCamPosX, Screen.height - m_mapHeight, m_mapWidth, m_mapHeight);
		
		GUI.BeginGroup ( m_mapRect );

			// The toggle covers the group's first m_planTxtWidth pixels at full height, so it sits
			// on the visible strip in both states.
			if (GUI.Button( new Rect( 0, 0, m_planTxtWidth, m_mapHeight ), string.Empty, mapButtonStyle ) ) {
				m_mapToggle = !m_mapToggle;
			}
				
		GUI.EndGroup();
		
		/* ------------------------------
			NOTICES ONGLET
		------------------------------*/
		if ( m_noticeOpen ) {
			// The tab is hidden while the sheet is open, so only one of the two is ever shown.
			m_noticeOngletOn = false;
		}
		
		// Thanks to &&, the tab button is only drawn, and clickable, while m_noticeOngletOn is
		// set. It sits at the top-left with the map strip's size.
		if ( m_noticeOngletOn && GUI.Button( new Rect( 0, 0, m_planTxtWidth, m_mapHeight ), string.Empty, m_noticeOngletImg ) ) {
			
			m_noticeOpen = true;
			
		}
		
		
		/* ------------------------------
			NOTICES GUI
		------------------------------*/
		
		
		if ( m_currentNotice != null ) {

			// The sheet stacks from top to bottom: margin, title, technical info, text (half the
			// screen), margin, then pictures fill the rest.
			m_noticeHeight = Screen.height;
			
			// With a 1024×768 screen and a 430 px map: 1024 − 430 − 10 = 584, clamped to 500;
			// m_infosWidth is then 500 − 72 − 10 = 418.
			m_noticeWidth = Screen.width - m_mapWidth - m_margin;
			m_noticeWidth = Mathf.Clamp( m_noticeWidth, 0, m_noticeWidthMax );
			m_noticeRect = new Rect ( m_margin, 0, m_noticeWidth, m_noticeHeight );
			
			m_infosWidth = m_noticeWidth - m_iconsWidth - m_margin;
			
			m_titleRect = new Rect ( m_iconsWidth, m_margin, m_infosWidth, m_titleHeight );
			m_infosTechRect = new Rect ( m_iconsWidth, m_margin + m_titleHeight, m_infosWidth, m_infosTechHeight );
			
			// For 768 px, the text takes 384 px and the picture area 768 − 10 − 50 − 50 − 384 − 10
			// = 264.
			m_textHeight = m_noticeHeight / 2;
			m_textRect = new Rect( m_iconsWidth, m_margin + m_titleHeight + m_infosTechHeight, m_infosWidth, m_textHeight );
			
			// The enlarged picture covers the technical-info and text areas together; those are
			// hidden while it shows.
			m_imageOnfocusRect = new Rect( m_infosTechRect.x, m_infosTechRect.y, m_textRect.width, m_infosTechRect.height + m_textRect.height );
			
			m_imagesHeight = m_noticeHeight - m_margin - m_titleHeight - m_infosTechHeight - m_textHeight - m_margin;
			m_imagesRect = new Rect ( m_iconsWidth, m_textRect.y + m_textRect.height + m_margin, m_infosWidth, m_imagesHeight );
			
			
			// Largeur des cases d'images pour la barre du bas des notices
			float w = ( m_infosWidth - m_margin ) / 3; // largeur des blocks de la grille
			// With the figures above, w = (418 − 10) / 3 = 136 and h = 264 / 3 = 88. The picture
			// area becomes a grid of three columns and three rows.
			float h = m_imagesHeight / 3; // hauteur des blocks de la grille
			
			
			// ARRAYS
			
			/**********
			 * IMAGES *
			 **********/
			m_currentDepictImg = m_currentNotice.m_depictImg;
			
			m_currentImages = m_currentNotice.m_images;
			// A notice with no images array, for example after removeNoticeData, shows no picture.
			int nbOfImages = m_currentImages == null ? 0 : m_currentImages.Length;
			
			// Places, credits and captions are indexed like m_images, so each needs at least as
			// many entries as there are images.
			m_currentLieux = m_currentNotice.m_lieu;
			
			m_nbOfIcons = Mathf.FloorToInt( Screen.height / ( m_iconsWidth + 10 ) );
			

			// Everything below is inside the sheet's group, so coordinates are relative to
			// m_noticeRect until the EndGroup at its end.
			if ( m_noticeOpen ) {
				
				#region icônes et onglets pour passer d'une notice à l'autre			

				/* --------------
					Contour fiche
				-------------- */
				GUI.BeginGroup ( m_noticeRect, string.Empty );
					GUI.Box ( new Rect(0, 0, m_noticeWidth, m_noticeHeight), string.Empty );
				
						// icônes 
						GUI.BeginGroup ( new Rect ( 0, 0, m_iconsWidth, m_noticeHeight), string.Empty);
						GUI.Box ( new Rect ( 0, 0, m_iconsWidth, m_noticeHeight ), string.Empty );

							for ( int n = 0; n < m_onceSelected.Count; n++ ) {
								// GetStyle returns the skin's shared style. Its backgrounds are
								// overwritten for each icon just before that icon's button is
								// drawn.
								GUIStyle noticeButton = GUI.skin.GetStyle("icons");

								Notice noticeCmp = m_onceSelected[n].GetComponent<Notice>();
								
								
								noticeButton.normal.background = noticeCmp.m_depictImg;
								noticeButton.hover.background = noticeCmp.m_depictImgHover;
								
								// Indices 0 through m_nbOfIcons are drawn, so 9 slots show 10
								// icons; the icon at n sits at y = n·72 + 10.
								if ( n <= m_nbOfIcons ) {
									if ( GUI.Button( new Rect ( 0, (n * m_iconsWidth) + 10, m_iconsWidth - 10, m_iconsWidth - 10 ), string.Empty, noticeButton ) ) {
										
										// The new notice's strings are copied on the next pass.
										// depictOnTop moves it to the first icon slot.
										m_currentNotice = m_onceSelected[n].GetComponent<Notice>();
										m_textScrollPosition.y = 0;
										depictOnTop( m_onceSelected[n] );
										
									}
								}
							}
							
						GUI.EndGroup();
						
						
						/* ------------
							Boutons
						------------ */

						// Bouton fermer
						if ( GUI.Button ( new Rect( m_noticeWidth - m_margin - 15, 10, 15, 15 ), string.Empty, m_myskin.customStyles[6] ) ) {

							// Closing swaps the sheet for its tab.
							m_noticeOpen = false;
							m_noticeOngletOn = true;
						}
				
						// Titre de la page
						GUI.BeginGroup ( m_titleRect, string.Empty );
						// The label is as wide as the whole sheet, but the group clips it to
						// m_infosWidth.
						GUI.Label ( new Rect ( 0, 0, m_noticeWidth, m_titleHeight ), m_currentTitle, m_myskin.customStyles[7] );
						GUI.EndGroup();
						
				
						GUI.BeginGroup( m_infosTechRect, string.Empty );
						
							// m_textOn here still holds last pass's hover result, because the
							// picture hit-test runs further down.
							if ( m_textOn ) {
								GUI.Label ( new Rect( 0, 0, m_infosWidth, m_infosTechHeight ), m_currentInfosTechText, m_myskin.customStyles[8]);
							}
						
						GUI.EndGroup();
						
				
				#endregion
				
				#region Zone de texte
				
				
				/* ------------------------------
					Texte descriptif général
			 	------------------------------*/
				GUI.BeginGroup( m_textRect, string.Empty );

				if ( m_textOn ) {
				
				
					// Zone de scroll
					m_textScrollPosition = GUI.BeginScrollView( new Rect ( 0, 0, m_infosWidth - m_margin, m_textHeight ), m_textScrollPosition, new Rect ( 0, 0, m_infosWidth - ( m_margin * 3 ), 800 ) );
						GUI.Label ( new Rect ( 0, 0, m_infosWidth - ( m_margin * 3 ), 800 ), m_currentText, m_myskin.customStyles[9] );
					GUI.EndScrollView();
					
				}
				GUI.EndGroup();
				
				#endregion
				
				#region Zone des images
				
				/* ------------------------------
					Images
			 	------------------------------*/
				GUI.BeginGroup( m_imagesRect, string.Empty );
				
				
					// Mouse coordinates are made relative to the picture group, inside the sheet's
					// group, by hand, because group offsets do not apply to Input.mousePosition.
					float mouseX = Input.mousePosition.x - m_noticeRect.x - m_imagesRect.x;
					// Input.mousePosition counts y from the bottom, so it is flipped to GUI's
					// top-down y before the offsets are removed.
					float mouseY = Screen.height - Input.mousePosition.y - m_noticeRect.y - m_imagesRect.y;
					Vector2 mouse = new Vector2( mouseX, mouseY );
					
					Rect imagesRectFirstLine = new Rect ( 0, 0, 0, 0 );
					Rect imagesRectSecondLine = new Rect ( 0, 0, 0, 0 );
					Rect imagesRectThirdLine = new Rect ( 0, 0, 0, 0 );
					
					// One hit rectangle per grid row, as wide as that row's filled cells. With 5
					// images, row one is 3w wide and row two 2w wide at y = h.
					if ( nbOfImages < 4 ) {
						
						imagesRectFirstLine = new Rect ( 0, 0, w * nbOfImages, h );
						imagesRectSecondLine = new Rect ( 0, 0, 0, 0 );
						imagesRectThirdLine = new Rect ( 0, 0, 0, 0 );
						
					}
					if ( nbOfImages < 7 && nbOfImages > 3 ) {

						imagesRectFirstLine = new Rect ( 0, 0, ( w * 3 ), h );
						imagesRectSecondLine = new Rect ( 0, h, w * ( nbOfImages - 3 ), h );
						imagesRectThirdLine = new Rect ( 0, 0, 0, 0 );
						
					}
					if ( nbOfImages > 6 ) {
						
						imagesRectFirstLine = new Rect ( 0, 0, ( w * 3 ), h );
						imagesRectSecondLine = new Rect ( 0, h, ( w * 3 ), h );
						imagesRectThirdLine = new Rect ( 0, (2 * h), w * ( nbOfImages - 6 ), h );
						
					}
					
					// Hovering any filled cell hides the text. The text and technical info were
					// already drawn this pass, so the change shows on the next one.
					if ( imagesRectFirstLine.Contains( mouse ) || imagesRectSecondLine.Contains( mouse ) || imagesRectThirdLine.Contains( mouse ) ) {
						
						m_textOn = false;
						m_imageOnfocusOn = true;
						
					} else {
						
						m_textOn = true;
						m_imageOnfocusOn = false;
						
					}

					
					// Images 0–2 go in row 0, 3–5 in row 1, and 6 onward in row 2, each cell w by
					// h.
					for ( int i = 0; i < nbOfImages; i++ ) {

						int lineIndex = i;
						int lineNb = 0;

						// For i = 4, lineNb = 1 and lineIndex = 1, so the cell is at (w, h).
						if ( i > 2 && i < 6 ) {
							lineNb = 1;
							lineIndex = i - 3;
						}
						
						if ( i > 5 ) {
							lineNb = 2;
							lineIndex = i - 6;
						}

						Rect rect = new Rect ( lineIndex * w, lineNb * h, w, h );

						GUI.BeginGroup ( rect, string.Empty );


						float tmpWidth;

						// A square the size of the cell's shorter side is centred in it. With w =
						// 136 and h = 88, the square is 88 px at x = 24, y = 0.
						if ( w <= h ) {
							tmpWidth = w;
						} else {
							tmpWidth = h;
						}


						float x = ( w - tmpWidth ) / 2;
						float y = ( h - tmpWidth ) / 2;

						Rect imgRect = new Rect ( x, y, tmpWidth, tmpWidth );

						GUI.BeginGroup( imgRect, string.Empty );
						
						// Fits the picture inside the square by its aspect. An 800×600 image gives
						// 88 × 66 with y2 = 11.
						float newWidth = imageProportions( m_currentImages[i].width, m_currentImages[i].height)[0] * tmpWidth;
						float newHeight = imageProportions( m_currentImages[i].width, m_currentImages[i].height)[1] * tmpWidth;
						
						float x2 = ( tmpWidth - newWidth ) / 2;
						float y2 = ( tmpWidth - newHeight ) / 2;
						
						// The picture is drawn at 90% of its fitted size from the fitted offset.
						Rect imgRect2 = new Rect ( x2, y2, newWidth *.9f, newHeight * .9f );
						
						// The shared "swatches" style gets each picture as its background right
						// before that box is drawn.
						GUIStyle swatches = GUI.skin.GetStyle("swatches");
						swatches.normal.background = m_currentImages[i];

						GUI.Box ( imgRect2, string.Empty, swatches );

						// Hovering a cell records its picture, credit, place and caption for the
						// enlarged view. Cell and mouse are both in picture-group coordinates.
						if ( rect.Contains( mouse ) ) {
							m_imageOnFocus = m_currentImages[i];
							m_creditOnFocus = m_currentCredits[i];
							m_lieu_OnFocus = m_currentLieux[i];
							m_legendeOnfocus = m_currentLegendes[i];
						}

						GUI.EndGroup();
						GUI.EndGroup();
					}

				GUI.EndGroup();
				#endregion
				
				#region Zone image en grand et légendes
				
				GUI.BeginGroup( m_imageOnfocusRect, string.Empty );
					if ( m_imageOnfocusOn ) {
				
						// Style 11 is reused with the hovered picture as its background.
						m_myskin.customStyles[11].normal.background = m_imageOnFocus;
						
						float xProportion = imageProportions(m_imageOnFocus.width, m_imageOnFocus.height)[0];
						float yProportion = imageProportions(m_imageOnFocus.width, m_imageOnFocus.height)[1];
				
						float imageWidth = 0;
						float imageHeight = 0;
						float xOffset = 0;
						float yOffset = 0;
				
						float legendHeight = m_legendOnfocusHeight;
						
						// Portrait or square: the height fills the area minus the caption and two
						// margins. Example: 434 − 100 − 20 = 314 high; a 600×800 image gets 235.5
						// wide.
						if ( xProportion <= yProportion ) {

							imageHeight = m_imageOnfocusRect.height - legendHeight - ( m_margin * 2 );
							imageWidth = imageHeight * xProportion;



						} else {
				
							// Landscape: the full width is used first and shrunk if too tall. An
							// 800×600 image is 418 × 313.5, under 314, so it is kept.
							imageWidth = m_imageOnfocusRect.width;
							imageHeight = imageWidth * yProportion;
							
							if ( imageHeight > m_imageOnfocusRect.height - legendHeight - ( m_margin * 2 ) ) {
				
								float heightLegendRatio = ( m_imageOnfocusRect.height - legendHeight - ( m_margin * 2 ) ) / imageHeight;
								
								imageHeight *= heightLegendRatio;
								imageWidth *= heightLegendRatio;
								
							}
				
						}
				
						// Centred horizontally, and raised by two margins from vertical centre to
						// leave room below. 313.5 px high in 434 gives y = 40.25.
						xOffset = ( m_imageOnfocusRect.width - imageWidth ) / 2;
						yOffset = ( m_imageOnfocusRect.height - imageHeight ) / 2 - ( m_margin * 2 );
						
						float legendX = xOffset;
						// The caption starts two margins below the picture, leaving that gap for
						// the credit line drawn right under it.
						float legendY = yOffset + imageHeight + ( m_margin * 2);
						float legendW = imageWidth;
				
						// A picture at most half the area wide gets its caption at its right,
						// top-aligned and twice as tall. Example: 400×1000 gives 125.6 × 314, so
						// the caption starts at x = 281.8 and is 116.2 wide.
						if ( imageWidth <= m_imageOnfocusRect.width / 2 ) {
					
							legendX = xOffset + imageWidth + m_margin;
							legendW = ( m_imageOnfocusRect.width - imageWidth ) / 2 - ( m_margin * 3 );
					
							legendHeight *= 2;
							
							legendY = yOffset;
					
						}
				
						Rect imgOnFocusRect = new Rect ( xOffset, yOffset, imageWidth, imageHeight );
						
						Rect legendOnFocusRect = new Rect( legendX, legendY, legendW, legendHeight );
						
						GUI.Box ( imgOnFocusRect, string.Empty, m_myskin.customStyles[11] );
						GUI.Label ( new Rect ( imgOnFocusRect.x, imgOnFocusRect.y + imgOnFocusRect.height, imgOnFocusRect.width, 2 * m_margin ), m_creditOnFocus, m_myskin.customStyles[12] );

						
					// GUILayout stacks the caption and the place from the top of the caption
					// rectangle.
					GUILayout.BeginArea( legendOnFocusRect );
					GUILayout.Label( m_legendeOnfocus, m_myskin.customStyles[13] );
					GUILayout.Label( m_lieu_OnFocus, m_myskin.customStyles[16] );
					GUILayout.EndArea();
				}
				
				GUI.EndGroup();
				
				#endregion
				GUI.EndGroup();

			}

		}
		
		#region Menu
		
		// Drawn last so it covers everything; choosing a language sets it and closes the menu.
		if ( menuState ) {
		
			GUI.Box( new Rect(0, 0, Screen.width, Screen.height), string.Empty, m_myskin.customStyles[33] );
			GUI.Box( new Rect( (Screen.width - 256)  / 2f, 130, 256, 256), string.Empty, m_myskin.customStyles[34] );
			
			GUI.Box( new Rect( (Screen.width - 256) / 2f, 70, 256, 50), "KILIANSTOLLEN", m_myskin.customStyles[35] );
			
			// Buttons sit at 80% of the screen height, FR near one third of the width and DE near
			// two thirds.
			Rect frButt = new Rect(Screen.width/3f - 30, Screen.height * 8 / 10f, 50, 40);
			Rect deButt = new Rect(Screen.width * 2 / 3f - 50, Screen.height * 8 / 10f, 100, 40);
			
			if ( GUI.Button( frButt, "français", m_myskin.customStyles[33] ) ) {
				language = Languages.french;
				menuState = false;
			}
			
			if ( GUI.Button( deButt, "deutsch", m_myskin.customStyles[33] ) ) {
				language = Languages.german;
				menuState = false;
			}
			
		}
		#endregion
	
	}
	
	/// <summary>
	/// Returns {x, y} scaled so the longer side is 1. 800×600 gives {1, 0.75}, and a square takes
	/// the else branch, giving {1, 1}. A 0×0 size gives 0/0, which is NaN.
	/// </summary>
	public float[] imageProportions( float width, float height ) {

		float[] dimensions; 
		float xProportion;
		float yProportion;

		if ( width > height ) {
			xProportion = 1f;
			yProportion = height / width;
		} else {
			xProportion = width / height;
			yProportion = 1f;
		}
		
		dimensions = new float[2]{ xProportion, yProportion };
		return dimensions;
		
	}
	
	/// <summary>
	/// Moves the entry whose Notice matches currentObject's into slot 0 by swapping it with the old
	/// first entry; other entries keep their places.
	/// </summary>
	public void depictOnTop( Transform currentObject ) {
		Notice currentNotice = currentObject.GetComponent<Notice>();
		
		int onceSelIndex = 0;
		
		if ( currentNotice != null ) {
			
			// Scans the whole list, so with duplicates the last match wins.
			for ( int i = 0; i < m_onceSelected.Count; i++ ) {
				
				Notice onceSelNotice = m_onceSelected[i].GetComponent<Notice>();
				
				if ( currentNotice == onceSelNotice ) {
					onceSelIndex = i;
				}
				
			}
			
			// If nothing matches, the index stays 0, the same as already being first, and the list
			// is left unchanged.
			if ( onceSelIndex != 0 ) {
				m_onceSelected[onceSelIndex] = m_onceSelected[0];
				m_onceSelected[0] = currentObject;
			}
			
		}
		
	}

	#endregion

}
