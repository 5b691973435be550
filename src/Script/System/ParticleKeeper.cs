/*
 * Spawns particle effects by name. Each call loads a prefab from the particle resource folder,
 * instantiates it, names it after the request, and plays every ParticleSystem on it and its
 * children. One overload places it at a given position, the other at a fixed default. Null or
 * empty names do nothing.
 */
using UnityEngine;

public static class ParticleKeeper {

	/// <summary>
	/// Spawn point used by the overload that takes no position.
	/// </summary>
	private static Vector3 defaultPosition = new Vector3(0.0f, 0.0f, 750.0f);

	public static void ShowParticle(string name, Vector3 position) {
		if (!string.IsNullOrEmpty(name)) {
			Object particleObject = Resources.Load(ResourcePath.ParticlePath + name);
			// Here a name with no resource returns silently. The log below fires only when the
			// loaded object is not a GameObject.
			if (particleObject != null) {
				
				GameObject particleGO = GameObject.Instantiate(particleObject) as GameObject;
				if (particleGO != null) {
					particleGO.transform.position = position;
					particleGO.name = name;

					// GetComponentsInChildren includes the root's own ParticleSystem, so a prefab
					// with a single system still plays.
					ParticleSystem[] particleArr = particleGO.GetComponentsInChildren<ParticleSystem>();
					foreach(ParticleSystem p in particleArr) {
						p.Play();

					}
				}
				else {
					Debug.Log("Oops! Particle [" + name + "] is not exist.");
				}
			}
		}
	}

	public static void ShowParticle(string name) {
		if (!string.IsNullOrEmpty(name)) {

			Object particleObject = Resources.Load(ResourcePath.ParticlePath + name);
			GameObject particleGO = null;
			if (particleObject != null) {
				particleGO = GameObject.Instantiate(particleObject) as GameObject;
			}
			// Unlike the other overload, a missing resource also reaches the log below, because
			// particleGO stays null.
			if (particleGO != null) {
				particleGO.transform.position = defaultPosition;
				particleGO.name = name;

				ParticleSystem[] particleArr = particleGO.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem p in particleArr) {
					p.Play();

				}
			}
			else {
				Debug.Log("Oops! Particle [" + name + "] is not exist.");
			}
		}
	}
}
