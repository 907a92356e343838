/*
 * Starts the named Animator state on layer 0 at a random normalized time.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimationUtil : MonoBehaviour {
	public string animationName;

	void Start () {
		Animator anim = GetComponent<Animator>();
		anim.Play(this.animationName, 0, UnityEngine.Random.Range(0.0f, 1.0f));
	}
}
