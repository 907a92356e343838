/*
 * Adjusts a CanvasScaler's width/height match so that a target object falls inside the camera's
 * viewport, and shares the value it finds with later instances through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerUtil : MonoBehaviour
{
	public Transform target;
	[Range(0,1)]
	public float val;
	public static float sharedMatchWidthOrHeight;

	public Camera targetCamera;
	public Vector3 targetPos;

	private Canvas canvas;
	private CanvasScaler canvasScaler;

	public void Start()
	{
		val = sharedMatchWidthOrHeight;
		canvas = GetComponent<Canvas>();
		canvasScaler = GetComponent<CanvasScaler>();
		if (target != null)
		{
			targetPos = targetCamera.WorldToViewportPoint(target.position);
			const float delta = 0.01f;
			// Steps by 0.01 while the target lies left of the viewport, stopping at 1, which is at
			// most about 100 steps when starting from 0.
			while (targetPos.x < 0 && val < 1)
			{
				val += delta;
				canvasScaler.matchWidthOrHeight = val;
				targetPos = targetCamera.WorldToViewportPoint(target.position);
				canvas.gameObject.SetActive(false);
				canvas.gameObject.SetActive(true);
			}
			sharedMatchWidthOrHeight = val;
		}
		canvasScaler.matchWidthOrHeight = val;
	}
}
