/*
 * Holds size, position and spacing settings; it has no behaviour.
 */
using UnityEngine;

public class ArrowsProperties : MonoBehaviour {

	public float size = 0.5f;
	public float positionX = 0.5f;
	public float positionY = 0.5f;
	public float distance = 0.2f;
}
