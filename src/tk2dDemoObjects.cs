using UnityEngine;

/// <summary>
/// Button controller. Attach this script to a button to demo
/// spinning.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour {
	float spinSpeed = 0;
	
	void Update() {
		// Scaling by deltaTime keeps the spin rate independent of frame rate. The sign of
		// spinSpeed sets the direction.
		transform.RotateAround(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft() {
		spinSpeed = 4;
	}
	
	void SpinRight() {
		spinSpeed = -4;
	}
	
	void StopSpinning() {
		spinSpeed = 0;
	}
}

/// <summary>
/// Reload controller. Attach this to a button to demo
/// reloading the level.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour {
	void Reload() {
		// Reloads the current level by its index, so the scene starts again from its saved state.
		Application.LoadLevel(Application.loadedLevel);
	}
}
