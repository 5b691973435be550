/*
 * Sets the scene's ambient light for an hour of the day from a color table on a prefab loaded from
 * Resources on every call; hours outside 0 to 23 are ignored.
 */
using UnityEngine;

public class AmbientSetter
{
	public static void SetTimeAmbient(int hour)
	{
		if( hour>=0 && hour<=23 )
		{
			UnityEngine.Object obj = UnityEngine.Resources.Load(ResourcePath.SystemDefPrefabPath+ResourcePath.TimeAmbientColorDefObjectName);
			TimeAmbientColorDef def = ((GameObject)obj).GetComponent<TimeAmbientColorDef>();
			RenderSettings.ambientLight = def.m_ambientLightColors[hour];
		}
	}
}
