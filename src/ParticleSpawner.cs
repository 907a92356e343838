/*
 * Instantiates the assigned prefab and parents the new copy under this object's transform.
 */
using UnityEngine;

public class ParticleSpawner : MonoBehaviour
{
    public Transform prefab;

    public void Spawn()
    {
        Transform t = GameObject.Instantiate<Transform>(prefab);

        t.transform.parent = transform;
    }
}
