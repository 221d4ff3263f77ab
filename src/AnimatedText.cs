using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character of MightiestRichText: transparent for m_Delay seconds, then it fades in over
/// m_FadeInTime and shakes. The values here are what a tag left at -1 keeps.
/// </summary>
[RequireComponent (typeof (Text))]
public class AnimatedText : MonoBehaviour {
	public float m_Delay = 0f;
	public float m_FadeInTime = 0.5f;
	public float m_ShakedecreaseFactor = 1f;
	public float m_ShakeFrequency = 1f;
	public float m_ShakeIntensity = 0f;

	private Text m_Text;
	private float m_Time;
	private Vector3 m_Offset;

	void Awake () {
		m_Text = GetComponent<Text> ();
		SetAlpha (0);
	}

	void Update () {
		m_Time += Time.deltaTime;
		float shown = m_Time - m_Delay;
		if (shown < 0)
			return;
		SetAlpha (m_FadeInTime > 0 ? Mathf.Clamp01 (shown / m_FadeInTime) : 1);
		m_Offset = CameraShake.ShakeStep (transform, m_Offset, shown, m_ShakeFrequency, ref m_ShakeIntensity, m_ShakedecreaseFactor);
	}

	private void SetAlpha (float alpha) {
		Color color = m_Text.color;
		color.a = alpha;
		m_Text.color = color;
	}
}
