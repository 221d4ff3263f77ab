using UnityEngine;

/// <summary>
/// Shakes the camera about its place: up to intensity units, frequency swings a second, the
/// intensity falling by decreaseFactor a second until the shake dies out.
/// </summary>
public class CameraShake : MonoBehaviour {
	private float m_Intensity;
	private float m_Frequency;
	private float m_DecreaseFactor;
	private float m_Time;
	private Vector3 m_Offset;

	public void Shake (float intensity, float frequency, float decreaseFactor) {
		m_Intensity = intensity;
		m_Frequency = frequency;
		m_DecreaseFactor = decreaseFactor;
		m_Time = 0;
	}

	void Update () {
		m_Time += Time.deltaTime;
		m_Offset = ShakeStep (transform, m_Offset, m_Time, m_Frequency, ref m_Intensity, m_DecreaseFactor);
	}

	/// <summary>
	/// Takes back the last offset, moves the object by this frame's one and returns it. AnimatedText
	/// shakes its characters the same way.
	/// </summary>
	public static Vector3 ShakeStep (Transform target, Vector3 lastOffset, float time, float frequency, ref float intensity, float decreaseFactor) {
		target.localPosition -= lastOffset;
		if (intensity <= 0)
			return Vector3.zero;
		Vector3 offset = Vector3.up * (Mathf.Sin (time * frequency * 2 * Mathf.PI) * intensity);
		intensity -= decreaseFactor * Time.deltaTime;
		target.localPosition += offset;
		return offset;
	}
}
