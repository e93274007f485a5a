using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/***
 * La classe NoticeXML s'occupe de recuperer les informations presente dans le fichier XML
 * Ces informations sont les titres, textes, images, credits et legendes associes a chaque objet de la scene
***/
public class NoticeXML : MonoBehaviour
{
	//***********
	//***********
	//Methodes
	//***********
	//***********
	/***
	 * Remplit la notice en parametre avec les informations specifies dans le fichier XML
	 * @param filename : Chemin et nom du fichier a charger
	 * @param Notice : Notice a remplir par les details recuperes dans le fichier
	 * @return none
	***/
	public static void loadFile(string filename, Notice notice)
	{
		// Without a notice to fill, nothing is read and the resource is never loaded.
		if(notice == null)
			return;
		
		// Any failure, such as a missing resource (data is then null), malformed XML or a missing
		// image attribute, is logged as an error and leaves the notice partly filled.
		try
		{
			//Charge le Fichier et recupere toutes les donnees necessaire.
			TextAsset data = Resources.Load(filename) as TextAsset;
			// An empty resource leaves every field of the notice untouched.
			if(data.text.Length > 0)
			{
				//Declaration des variables - Il ne faut les créer que quand nécessaire.
	
				//Variables utilisees pour stocker les informations venant des images
				List<string> t_imagesNames = new List<string>();
				List<string> t_credits_fr  = new List<string>();
				List<string> t_credits_de  = new List<string>();
				List<string> t_credits_en  = new List<string>();
				List<string> t_lieu        = new List<string>();
				List<string> t_legende_fr  = new List<string>();
				List<string> t_legende_de  = new List<string>();
				List<string> t_legende_en  = new List<string>();
			
				//Recuperation des donnees du fichier
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, external entities and DTDs named in the file are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(data.text);
				
				// LoadXml throws rather than returning, so this test always holds and the else
				// branch below is never reached.
				if(xmlDoc != null)
					{
						//On s'interesse a la balise fiche
						XmlNode node = xmlDoc.SelectSingleNode("fiche");
						
						// The root element must be named fiche; any other root leaves the notice
						// untouched.
						if(null != node)
						{
							//On recupere les differents titres
							XmlNode subnode = node.SelectSingleNode("titre_fr");
							// A title already set on the notice is kept; the file only fills empty
							// titles, but a missing tag clears it.
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								// A tag with no child, such as <titre_fr/>, keeps the previous
								// title.
								if(subnode != null && notice.m_title_fr == string.Empty)
								{
									notice.m_title_fr = subnode.Value;
								}
							}
							else
							{
								notice.m_title_fr = string.Empty;
							}
							subnode = node.SelectSingleNode("titre_de");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if(subnode != null && notice.m_title_de == string.Empty)
								{
									notice.m_title_de = subnode.Value;
								}
							}
							else
							{
								notice.m_title_de = string.Empty;
							}
							subnode = node.SelectSingleNode("titre_en");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if(subnode != null && notice.m_title_en == string.Empty)
								{
									notice.m_title_en = subnode.Value;
								}
							}
							else
							{
								notice.m_title_en = string.Empty;
							}
							
							//on recupere les differents textes
							subnode = node.SelectSingleNode("texte_fr");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_texte_fr = subnode.Value;
								}
								else
								{
									notice.m_texte_fr = string.Empty;
								}
							}
							else
							{
								notice.m_texte_fr = string.Empty;
							}
							
							subnode = node.SelectSingleNode("texte_de");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_texte_de = subnode.Value;
								}
								else
								{
									notice.m_texte_de = string.Empty;
								}
							}
							else
							{
								notice.m_texte_de = string.Empty;
							}
							
							subnode = node.SelectSingleNode("texte_en");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_texte_en = subnode.Value;
								}
								else
								{
									notice.m_texte_en = string.Empty;
								}
							}
							else
							{
								notice.m_texte_en = string.Empty;
							}

							//on recupere les differents textes d'infosTech
							subnode = node.SelectSingleNode("infosTech_fr");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_infosTech_fr = subnode.Value;
								}
								else
								{
									notice.m_infosTech_fr = string.Empty;
								}
							}
							else
							{
								notice.m_infosTech_fr = string.Empty;
							}
							
							subnode = node.SelectSingleNode("infosTech_de");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_infosTech_de = subnode.Value;
								}
								else
								{
									notice.m_infosTech_de = string.Empty;
								}
							}
							else
							{
								notice.m_infosTech_de = string.Empty;
							}
							
							subnode = node.SelectSingleNode("infosTech_en");
							if(null != subnode)
							{
								subnode = subnode.FirstChild;
								if (subnode != null)
								{
									notice.m_infosTech_en = subnode.Value;
								}
								else
								{
									notice.m_infosTech_en = string.Empty;
								}
							}
							else
							{
								notice.m_infosTech_en = string.Empty;
							}
							
							//On recupere les images
							subnode = node.SelectSingleNode("images");
							// Without an images tag, the image arrays keep their previous content.
							if(null != subnode)
							{
								XmlNodeList childNodeList = subnode.ChildNodes;
								// Each child must carry all eight attributes; one missing throws a
								// null reference and stops the loop, keeping the images read so
								// far.
								foreach(XmlNode subSubNode in childNodeList)
								{
									//recherche chaque donnees image un a un
									t_imagesNames.Add (subSubNode.Attributes["nom_image"].Value);
									// Arrays are rebuilt after each image so they stay the same
									// length, index i describing the same image in all of them.
									notice.m_imagesNames = t_imagesNames.ToArray();
									
									t_credits_fr.Add (subSubNode.Attributes["credits_fr"].Value);
									notice.m_credits_fr  = t_credits_fr.ToArray();
									
									t_credits_de.Add (subSubNode.Attributes["credits_de"].Value);
									notice.m_credits_de  = t_credits_de.ToArray();
									
									t_credits_en.Add (subSubNode.Attributes["credits_en"].Value);
									notice.m_credits_en  = t_credits_en.ToArray();
									
									t_lieu.Add (subSubNode.Attributes["lieu"].Value);
									notice.m_lieu   = t_lieu.ToArray();
									
									t_legende_fr.Add (subSubNode.Attributes["legende_fr"].Value);
									notice.m_legende_fr  = t_legende_fr.ToArray();
									
									t_legende_de.Add (subSubNode.Attributes["legende_de"].Value);
									notice.m_legende_de  = t_legende_de.ToArray();
									
									t_legende_en.Add (subSubNode.Attributes["legende_en"].Value);
									notice.m_legende_en  = t_legende_en.ToArray();
								}
							}
						}
					}else
						{
							notice.m_title_fr  = string.Empty;
							notice.m_title_de  = string.Empty;
							notice.m_title_en  = string.Empty;
							notice.m_texte_fr  = string.Empty;
							notice.m_texte_de  = string.Empty;
							notice.m_texte_en  = string.Empty;
							notice.m_credits_fr  = t_credits_fr.ToArray();
							notice.m_credits_de  = t_credits_de.ToArray();
							notice.m_credits_en  = t_credits_en.ToArray();
							notice.m_lieu    = t_lieu.ToArray();
							notice.m_legende_fr  = t_legende_fr.ToArray();
							notice.m_legende_de  = t_legende_de.ToArray();
							notice.m_legende_en  = t_legende_en.ToArray();
							notice.m_imagesNames = t_imagesNames.ToArray();
						}
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError("NoticeXML.loadFile(" + filename + ") : " + e.Message);
		}
	}
	
}
