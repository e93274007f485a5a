using UnityEngine;

public class toggleFog : MonoBehaviour {
	public bool fog = true;
	public bool fogState = true;
	void OnPreRender () {
		// The scene fog setting is saved before each render of this camera and restored after it,
		// so only this camera follows the component's fog setting.
		fogState = RenderSettings.fog;
		RenderSettings.fog = fog;
	}
	void OnPostRender () {
		RenderSettings.fog = fogState;
	}
}
