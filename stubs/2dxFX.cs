// Stand-ins for the 2DxFX shader effects, which can't be had here and draw nothing: components whose
// enabled the scenes switch.
using UnityEngine;

public class _2dxFX_Heat : MonoBehaviour { }

public class _2dxFX_Jelly : MonoBehaviour { }

public class _2dxFX_Teleportation : MonoBehaviour {
	// 1 is wholly away, 0 wholly here.
	public float Teleportation = 1;
}
