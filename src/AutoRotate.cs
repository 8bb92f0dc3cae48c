using UnityEngine;

public class AutoRotate : MonoBehaviour {

	// Variables
	public Space RotationSpace = Space.Self;
	/// <summary>
	/// Degrees per second about each axis, scaled by frame time in Update.
	/// </summary>
	public Vector3 RotationSpeed = new Vector3 ( 100, 0, 0 );	// Rotation to apply

	// Protected
	protected virtual void Update()
	{
		// Apply the rotation
		transform.Rotate( RotationSpeed*Time.deltaTime, RotationSpace );
	}
}
