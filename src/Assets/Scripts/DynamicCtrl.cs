/*
 * Tunes difficulty from shared state in DataCtrl. The add and reset methods keep a fail-streak
 * counter, and GetHardRate uses it to soften the current stage's hard rate, writing dynamicRate as
 * a side effect. Other methods scale enemy counts by stage or by boss. In endless mode they also
 * drive a timed prop boost: EndlessRandSpecialLevel picks a target stage, CheckEndlessLevelClear
 * opens a window when that stage is reached, and GetEndlessPropRate triples the rate inside the
 * window.
 */
using UnityEngine;

public class DynamicCtrl : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so Instance is null until this component has awoken, and a later instance
	/// replaces an earlier one.
	/// </summary>
	static DynamicCtrl dynamicInstance = null;
	public static DynamicCtrl Instance {
		get { return dynamicInstance; }
	}
	void Awake () {
		dynamicInstance = this;
	}

	public void AddContinuousFailTimes () {
		DataCtrl.Instance.continuousFailTimes++;
	}
	
	public void ResetContinuousFailTimes () {
		DataCtrl.Instance.continuousFailTimes = 0;
	}

	/// <summary>
	/// Starts from the current stage's configured hardRate and, in each stage band, lowers it once
	/// the fail streak reaches that band's threshold. For example, stage 25 with 4 fails returns
	/// 0.02 and sets dynamicRate to 0.9, while stage 10 with 2 fails returns 0 and leaves
	/// dynamicRate at 1.
	/// </summary>
	public float GetHardRate () {
		float hardRate = DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].hardRate;

		// Reset on every call so that a reduction from an earlier call never carries over once the
		// streak drops.
		DataCtrl.Instance.dynamicRate = 1.0f;
		if (DataCtrl.Instance.currentStage >= 0 && DataCtrl.Instance.currentStage <= 19) {
			if (DataCtrl.Instance.continuousFailTimes >= 2) {
				hardRate = 0f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 4) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			}
		} else if (DataCtrl.Instance.currentStage >= 20 && DataCtrl.Instance.currentStage <= 39) {
			if (DataCtrl.Instance.continuousFailTimes >= 5) {
				hardRate = 0f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 3) {
				hardRate = 0.02f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 6) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 4) {
				DataCtrl.Instance.dynamicRate = 0.9f;
			}
		} else if (DataCtrl.Instance.currentStage >= 40 && DataCtrl.Instance.currentStage <= 59) {
			if (DataCtrl.Instance.continuousFailTimes >= 4) {
				hardRate = 0.02f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 7) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 5) {
				DataCtrl.Instance.dynamicRate = 0.9f;
			}
		} else if (DataCtrl.Instance.currentStage >= 60 && DataCtrl.Instance.currentStage <= 99) {
			if (DataCtrl.Instance.continuousFailTimes >= 5) {
				hardRate = 0.02f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 8) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 6) {
				DataCtrl.Instance.dynamicRate = 0.9f;
			}
		} else if (DataCtrl.Instance.currentStage >= 100 && DataCtrl.Instance.currentStage <= 199) {
			if (DataCtrl.Instance.continuousFailTimes >= 7) {
				hardRate = 0.02f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 10) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 8) {
				DataCtrl.Instance.dynamicRate = 0.9f;
			}
		} else if (DataCtrl.Instance.currentStage >= 200) {
			if (DataCtrl.Instance.continuousFailTimes >= 10) {
				hardRate = 0.02f;
			}
			if (DataCtrl.Instance.continuousFailTimes >= 15) {
				DataCtrl.Instance.dynamicRate = 0.8f;
			} else if (DataCtrl.Instance.continuousFailTimes >= 12) {
				DataCtrl.Instance.dynamicRate = 0.9f;
			}
		}

		return hardRate;
	}

	/// <summary>
	/// From stage 40 on, stages ending in 1 or 6 have a 50 percent chance, and stages ending in 3
	/// or 8 a 30 percent chance, of 0.75. For example, stage 41 gives 41 % 5 == 1. The integer
	/// Random.Range excludes 100, so rolls run from 0 to 99.
	/// </summary>
	public float GetNomalEnemyNumRate () {
		float nomalEnemyRate = 1.0f;

		if (DataCtrl.Instance.currentStage >= 40) {
			if ((DataCtrl.Instance.currentStage % 5 == 1 && Random.Range(0, 100) < 50)
		 	|| (DataCtrl.Instance.currentStage % 5 == 3 && Random.Range(0, 100) < 30)) {
				nomalEnemyRate = 0.75f;
			}
		}

		return nomalEnemyRate;
	}

	public float GetBossEnemyNumRate () {
		float bossEnemyRate = 1.0f;
		// Looks the scene object up by name on every call, so it must be present and carry a
		// BossCtrl.
		int bossId = GameObject.Find("BossObject").GetComponent<BossCtrl>().GetBossId();

		if (bossId == 5) {
			bossEnemyRate = 0.65f;
		} else if (bossId == 2) {
			bossEnemyRate = 0.75f;
		} else if (bossId == 6) {
			bossEnemyRate = 0.8f;
		}

		return bossEnemyRate;
	}

	/// <summary>
	/// Triples the stage's prop rate within 10 seconds after a revive, or inside the window opened
	/// by CheckEndlessLevelClear.
	/// </summary>
	public float GetEndlessPropRate () {
		float propRate = DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].propRate;

		if (Time.time - DataCtrl.Instance.endlessReviveTime <= 10.0f || Time.time - DataCtrl.Instance.endlessLevelClearTime <= DataCtrl.Instance.endlessLevelClearTimeCount) {
			propRate *= 3.0f;
		}

		return propRate;
	}

	public void CheckEndlessLevelClear () {
		// Fires when the stage index after the current one equals the target; the float Range
		// gives a window of 8 to 15 seconds.
		if (DataCtrl.Instance.currentEndlessStage + 1 == DataCtrl.Instance.endlessRandSpecialLevel) {
			DataCtrl.Instance.endlessLevelClearTime = Time.time;
			DataCtrl.Instance.endlessLevelClearTimeCount = Random.Range(8f, 15f);
		}
	}

	public void EndlessRandSpecialLevel () {
		// The integer Range excludes its upper bound, so the target is 8 to 14.
		DataCtrl.Instance.endlessRandSpecialLevel = Random.Range(8, 15);
	}
}
