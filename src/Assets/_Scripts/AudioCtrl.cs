/*
 * Plays music and sound effects through the AudioSource components on this GameObject, indexed by
 * the integer value of AudioType, so the component order must match the enum. Every call except
 * StopSfx does nothing while DataCtrl reports sound off. Awake publishes a static instance so
 * other scripts can reach it.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {
	static AudioCtrl audioInstance = null;
	AudioSource[] audioSources;

	public static AudioCtrl Instance {
		get {
			return audioInstance;
		}
	}

	void Awake() {
		audioInstance = this;
		this.audioSources = gameObject.GetComponents<AudioSource> ();
	}

	public void PlayBgm(AudioType audioType) {
		if (DataCtrl.Instance.soundOff == 1) {
			return;
		}
		// Both music tracks are stopped first so normal and boss music never overlap.
		this.StopBgm ();
		audioSources [(int)audioType].Play ();
	}

	public void StopBgm() {
		if (DataCtrl.Instance.soundOff == 1) {
			return;
		}
		if (audioSources[(int)AudioType.BGMNORMAL].isPlaying) {
			audioSources[(int)AudioType.BGMNORMAL].Stop();
		}
		if (audioSources[(int)AudioType.BGMBOSS].isPlaying) {
			audioSources [(int)AudioType.BGMBOSS].Stop ();
		}
	}

	public void PauseBgm(AudioType audioType) {
		if (DataCtrl.Instance.soundOff == 1) {
			return;
		}
		if (audioSources[(int)audioType].isPlaying) {
			audioSources[(int)audioType].Pause();
		}
	}

	public void ResumeBgm(AudioType audioType) {
		if (DataCtrl.Instance.soundOff == 1) {
			return;
		}
		audioSources[(int)audioType].UnPause();
	}

	public void PlaySfx(AudioType audioType) {
		if (DataCtrl.Instance.soundOff == 1) {
			return;
		}
		if (audioType == AudioType.COINPICK) {
			// The integer Range excludes 30, so _r is 1..29: 1-9 picks COINPICK (9 of 29), 10-19
			// COINPICK1 and 20-29 COINPICK2 (10 each).
			int _r = Random.Range (1, 30);
			if (_r < 10) {
				audioType = AudioType.COINPICK;
			} else if (_r < 20) {
				audioType = AudioType.COINPICK1;
			} else {
				audioType = AudioType.COINPICK2;
			}
		}
		audioSources [(int)audioType].Play ();
	}

	public void StopSfx(AudioType audioType) {
		audioSources [(int)audioType].Stop ();
	}
}
