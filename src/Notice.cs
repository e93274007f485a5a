using UnityEngine;

/// <summary>
/// Per-object data for one sheet, keyed by m_noticeName; the text, caption and image arrays are
/// filled and cleared by MelmefenManager.
/// </summary>
public class Notice : MonoBehaviour {

	public string m_noticeName = "";
	public string m_title_fr = "", m_title_de = "", m_title_en = "";
	public string m_infosTech_fr = "", m_infosTech_de = "", m_infosTech_en = "";
	public string m_texte_fr = "", m_texte_de = "", m_texte_en = "";
	public Texture2D m_depictImg;
	public Texture2D m_depictImgHover;
	public Texture2D[] m_images;
	/// <summary>
	/// The image, credit, location and caption arrays are read by the same index and should be kept
	/// the same length.
	/// </summary>
	public string[] m_imagesNames;
	public string[] m_credits_fr;
	public string[] m_credits_de;
	public string[] m_credits_en;
	public string[] m_lieu;
	public string[] m_legende_fr;
	public string[] m_legende_de;
	public string[] m_legende_en;
	
}
