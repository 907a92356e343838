/*
 * In built players, activates every listed GameObject on Awake; in the Editor, leaves them
 * untouched.
 */
using UnityEngine;

public class OnlyInPlayer : MonoBehaviour
{
    public GameObject[] objects;

    private void Awake()
    {
        if (Application.isEditor)
            return;

        for (int i = 0; i < this.objects.Length; i++)
        {
            this.objects[i].SetActive(true);
        }
    }
}
