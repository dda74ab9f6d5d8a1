/*
 * Stores an inspector-set array of scene name strings.
 */
using UnityEngine;

public class _Game_availableMaps : MonoBehaviour
{
	public string[] scenes;
}
