/*
 * Cutscene contract: Prepare and Play are coroutines, and IsCanPlay says whether playing is
 * possible.
 */
using System.Collections;
using UnityEngine;

public interface ICutscene
{
	bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles);
	IEnumerator Prepare();
	IEnumerator Play();
	bool IsCanPlay();
}
