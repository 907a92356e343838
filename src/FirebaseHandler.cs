/*
 * A scene component with no behaviour of its own.
 */
using UnityEngine;

public class FirebaseHandler : MonoBehaviour
{
}
