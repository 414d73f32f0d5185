/*
 * Counts frames over windows longer than fpsMeasuringDelta seconds and writes frames divided by
 * elapsed time to a Text on the same object. For example, 120 frames over 2.01 s shows about 59.7.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	private float timePassed;
	private int m_FrameCount = 0;
	private float m_FPS = 0.0f;
	public float fpsMeasuringDelta = 2.0f;

	void Start () {
		timePassed = 0f;
	}

	void Update () {
		m_FrameCount = m_FrameCount + 1;
		timePassed = timePassed + Time.deltaTime;
		
		if (timePassed > fpsMeasuringDelta) {
			m_FPS = m_FrameCount / timePassed;
			
			timePassed = 0.0f;
			m_FrameCount = 0;
			
			RefreshFps();
		}
	}

	private void RefreshFps () {
		GetComponent<UnityEngine.UI.Text>().text = "FPS: " + m_FPS;
	}
}
