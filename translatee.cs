[global::System.Serializable]
public partial class translatee : global::UnityEngine.MonoBehaviour {
	// Speeds per frame, set in the Inspector.
	public float RotationSpeedX, RotationSpeedY, RotationSpeedZ;
	public float TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ;
	public translatee() {
	}
	public virtual void Start() {
	}
	public virtual void LateUpdate() {
		// Missing key means unpaused; any nonzero value halts motion.
		if (global::UnityEngine.PlayerPrefs.GetInt("IS_PAUSED", 0) == 0) {
			// Per frame, not per second.
			this.transform.Rotate(RotationSpeedX, RotationSpeedY, RotationSpeedZ);
			this.transform.Translate(TranslationSpeedX, TranslationSpeedY, TranslationSpeedZ);
		}
	}
	public virtual void Main() {
	}
}
