/*
 * Each frame, sets this camera's viewport from map sizes in MelmefenManager and the horizontal
 * position in BraredorGUI, both found on the main camera.
 */
using UnityEngine;

public class mapCamManager : MonoBehaviour
{
	MelmefenManager m_melmefenManager;
	BraredorGUI m_braredorGUI;
	float m_mapCameraPosX;
	public float m_mapCamNormWidth;
	public float m_mapCamNormHeight;

	// Use this for initialization
	void Start ()
	{
		//Cache les references
			m_melmefenManager = (MelmefenManager)Camera.main.GetComponent("MelmefenManager");
			m_braredorGUI = (BraredorGUI)Camera.main.GetComponent("BraredorGUI");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Pixels become 0 to 1 viewport fractions, for example 480 on a 1920-wide screen gives
		// 0.25; the viewport stays at the bottom.
		m_mapCameraPosX = m_braredorGUI.m_mapCamPosX / Screen.width;
		m_mapCamNormWidth = m_melmefenManager.m_mapCamWidth / Screen.width;
		m_mapCamNormHeight = m_melmefenManager.m_mapCamHeight / Screen.height;

		transform.camera.rect = new Rect(m_mapCameraPosX, 0f, m_mapCamNormWidth, m_mapCamNormHeight);
	}

}
