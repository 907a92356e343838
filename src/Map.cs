/*
 * Holds serialized lists of scene objects, advPositions, arrows and decorations, for other code to
 * read, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour
{
	[SerializeField]
	public List<GameObject> advPositions;
	[SerializeField]
	public List<GameObject> arrows;
	[SerializeField]
	public List<GameObject> decorations;
}
