using UnityEngine;

/// <summary>
/// Unity creates this component itself; the constructor does nothing.
/// </summary>
public class SM_randomRotation : MonoBehaviour {

	public SM_randomRotation() {
	}
}
