using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	
	public BraredorGUI m_braredorGUI;
	
	void Start () {

		m_braredorGUI = Camera.main.GetComponent<BraredorGUI>();

		// Make the rigid body not change rotation
	   	if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	void Update ()
	{
		
		// Looking around needs the right button, or left button with LeftApple held; doing it
		// closes an open sheet back to its side tab.
		if ( Input.GetMouseButton ((int)MouseButton.RightButton) || ( Input.GetMouseButton((int)MouseButton.LeftButton) && Input.GetKey(KeyCode.LeftApple) ) ) {
			
			if ( m_braredorGUI.m_noticeOpen ) {
				m_braredorGUI.m_noticeOpen = false;
				m_braredorGUI.m_noticeOngletOn = true;
			}
			
			// Only the MouseXAndY mode moves anything; the other two axis values do nothing.
			if ( axes == RotationAxes.MouseXAndY ) {

			// Roll is always reset to 0, so pitch stops short of straight up or down: past it the
			// angles read back would hold a half turn of roll and the view would flip.
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			float rotationY = Mathf.Clamp(Mathf.DeltaAngle(0, transform.localEulerAngles.x) - Input.GetAxis("Mouse Y") * sensitivityY, -89, 89);
			
			transform.localEulerAngles = new Vector3(rotationY, rotationX, 0);
			
			}
		}
	}


}
