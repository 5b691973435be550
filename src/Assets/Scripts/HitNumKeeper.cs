/*
 * Spawns floating damage and heal numbers. Each call loads a prefab from Resources, adds it as a
 * child of the first NGUI root, places it, and passes the text, color and scale flag to its HitNum
 * component. Heal numbers get a random offset so overlapping ones spread out, and ShowImmune
 * reuses the heal path with fixed white text.
 */
using UnityEngine;

public static class HitNumKeeper {

	// 要 show 的 position 是螢幕上 mapping 層的 world 座標
	public static void ShowHitNum(string numText, UnityEngine.Color color,  UnityEngine.Vector3 position, bool doubleScale) {
		GameObject numPrefab = Resources.Load(ResourcePath.HitNumObject) as GameObject;
		if(numPrefab != null) {
			// There must be at least one UIRoot in the scene, because the number becomes a child
			// of the first one.
			GameObject hitNumGO = NGUITools.AddChild(UIRoot.list[0].gameObject, numPrefab);
			hitNumGO.transform.position = position;
			hitNumGO.name = "hitNum";
			HitNum hitNum = hitNumGO.GetComponent<HitNum>();
			if (hitNum != null) {
				hitNum.Go(numText, color, doubleScale);
			}
		}
	}

	public static void ShowHealNum(string numText, UnityEngine.Color color, UnityEngine.Vector3 position, bool doubleScale) {
		GameObject numPrefab = Resources.Load(ResourcePath.HealNumObject) as GameObject;
		if(numPrefab != null) {
			GameObject hitNumGO = NGUITools.AddChild(UIRoot.list[0].gameObject, numPrefab);
			// Each heal number lands up to 1 unit away on x and y. For example, (10, 5) may become
			// (10.4, 4.2), so repeated heals at one spot do not overlap exactly.
			hitNumGO.transform.position = new Vector3(position.x + UnityEngine.Random.Range(-1.0f,1.0f), position.y + UnityEngine.Random.Range(-1.0f,1.0f), position.z); ;
			hitNumGO.name = "healNum";
			HitNum hitNum = hitNumGO.GetComponent<HitNum>();
			if (hitNum != null) {
				hitNum.Go(numText, color, doubleScale);
			}
		}
	}

	public static void ShowImmune(Vector3 position) {
		ShowHealNum("Immue",Color.white,position, false);
	}

}
