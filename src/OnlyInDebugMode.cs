/*
 * Deactivates its own GameObject on Awake, in the Editor and every build.
 */
using UnityEngine;

public class OnlyInDebugMode : MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.SetActive(false);
    }

}
