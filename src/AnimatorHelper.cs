/*
 * Relays single-argument calls to the assigned Animator's parameters and to SoundManager. SetInt
 * and SetFloat take an AnimationEvent, so one event carries both the parameter name
 * (stringParameter) and its value.
 */
using System;
using UnityEngine;

public class AnimatorHelper : MonoBehaviour
{
    public Animator animator;

    public void Trigger(string name)
    {
        animator.SetTrigger(name);
    }

    public void SetBoolTrue(string name)
    {
        animator.SetBool(name, true);
    }

    public void SetBoolFalse(string name)
    {
        animator.SetBool(name, false);
    }

    public void SetInt(AnimationEvent animEvent)
    {
        animator.SetInteger(animEvent.stringParameter, animEvent.intParameter);
    }

    public void SetFloat(AnimationEvent animEvent)
    {
        animator.SetFloat(animEvent.stringParameter, animEvent.floatParameter);
    }

    /// <summary>
    /// Tracks whose numeric value is 28 or less are only logged, never played.
    /// </summary>
    public void PlayAudio(AudioEffectType track)
    {
        if ((int)track <= 28)
        {
            Debug.Log("shouldn't be playing this track: " + track);
            return;
        }
        SoundManager.PlaySFX(track, 1f);
    }

    /// <summary>
    /// Applies the same 28 check, then plays on about 1 call in 100, since Random.Range(0f, 1f)
    /// must come out at or below 0.01.
    /// </summary>
    public void PlayRandomAudio(AudioEffectType track)
    {
        if ((int)track <= 28)
        {
            Debug.Log("shouldn't be playing this track: " + track);
        }
        else if (UnityEngine.Random.Range(0f, 1f) <= 0.01f)
        {
            SoundManager.PlaySFX(track, 1f);
        }
    }
}
