using UnityEngine;

public class toggleFog : MonoBehaviour {
	public bool fogState = true;
	void OnPreRender () {
		// The scene fog setting is saved before each render of this camera and restored after it,
		// so only this camera follows the component's enabled state.
		fogState = RenderSettings.fog;
		RenderSettings.fog = enabled;
	}
	void OnPostRender () {
		RenderSettings.fog = fogState;
	}
}
