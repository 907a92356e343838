/*
 * At Awake, sets the sibling RawImage's uvRect to the rect that CameraBlackBar.GetCameraRect
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageBlackBar : MonoBehaviour {
	private RawImage img;

	void Awake() {
		img = GetComponent<RawImage>();
		img.uvRect = CameraBlackBar.GetCameraRect();
	}
}
