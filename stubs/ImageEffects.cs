// Stand-in for Unity's standard-asset image effects: plain components, nothing is rendered.
using UnityEngine;

public class AntialiasingAsPostEffect : MonoBehaviour {
}

public class AmbientObscurance : MonoBehaviour {
}
