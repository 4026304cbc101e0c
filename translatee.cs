/*
 * Each frame while the IS_PAUSED preference is 0 or unset, spins then moves this object by fixed
 * amounts not scaled by frame time.
 */
using UnityEngine;

public class translatee : MonoBehaviour {
	// Speeds per frame, set in the Inspector.
	public float RotationSpeedX, RotationSpeedY, RotationSpeedZ;
	public float TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ;
	public void Start() {
	}
	public void LateUpdate() {
		if (PlayerPrefs.GetInt("IS_PAUSED", 0) == 0) {
			transform.Rotate(RotationSpeedX, RotationSpeedY, RotationSpeedZ);
			// Runs after Rotate, so the move follows this frame's new local axes.
			transform.Translate(TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ);
		}
	}
	public void Main() {
	}
}
