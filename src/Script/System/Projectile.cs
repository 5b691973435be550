/*
 * Fires a named projectile prefab from a start point toward a target. It turns the projectile to
 * face the target and moves it there at a constant 700 units per second. When isEffect is false,
 * iTween is also told to call a method named Destroy on the projectile when the move completes.
 * When isEffect is true, the projectile stays at the target.
 */
using UnityEngine;


public static class Projectile {
	public static void Fire(string name, Vector3 startPosition, Vector3 targetPosition,bool isEffect) {
		
		GameObject projGO = GameObject.Instantiate(Resources.Load(ResourcePath.ProjectilePath + name), startPosition, Quaternion.identity) as GameObject;
		projGO.transform.LookAt(targetPosition);

		if(isEffect)
			iTween.MoveTo(projGO,iTween.Hash("position", targetPosition,"speed",700.0f,"easetype",iTween.EaseType.linear));
		else
			iTween.MoveTo(projGO,iTween.Hash("position", targetPosition,"speed",700.0f,"easetype",iTween.EaseType.linear,"oncompletetarget",projGO,"oncomplete","Destroy"));


	}
}
