/*
 * Keeps a table of ambient light colors as a public component field for other code or the editor
 * to read; it has no behavior of its own.
 */
using UnityEngine;

public class TimeAmbientColorDef : MonoBehaviour {
	/// <summary>
	/// The initializer only sizes the array at 25 and fills it with black at full alpha; because
	/// Unity serializes public fields, values saved on the scene object or prefab replace these.
	/// </summary>
	public Color[] m_ambientLightColors = new Color[25]{	new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f),
															new Color(0.0f,0.0f,0.0f)

	};
	
}
