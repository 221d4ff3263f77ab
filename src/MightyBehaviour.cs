using UnityEngine;

/// <summary>
/// Base for scripts that EventManager can freeze: m_paused follows OnPause and OnResume while the
/// script is enabled.
/// </summary>
public class MightyBehaviour : MonoBehaviour {
	protected bool m_paused;

	void OnEnable () {
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;
	}

	// Unsubscribes, so EventManager keeps no disabled or destroyed script.
	void OnDisable () {
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
	}

	void OnPause () {
		m_paused = true;
	}

	void OnResume () {
		m_paused = false;
	}
}
