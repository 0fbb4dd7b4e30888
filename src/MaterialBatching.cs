/*
 * Gives every renderer of a road section (itself and its children) the one shared material on
 * Start, so the sections draw with a single material.
 */
using UnityEngine;

public class MaterialBatching : MonoBehaviour
{
	public Material _SharedMaterial;

	void Start ()
	{
		Renderer[] tRenderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < tRenderers.Length; i++)
		{
			tRenderers[i].sharedMaterial = _SharedMaterial;
		}
	}
}
