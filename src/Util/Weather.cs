/*
 * Spawns at most one random weather particle effect per call, limited to the kinds the section
 * allows, and removes it again later. Create picks a WeatherType and loads the prefab named by the
 * WeatherObjectName entry at the type's position. It names the instance "weather" and parents it
 * to the main camera. Stop finds the object by that name and destroys it.
 */
using UnityEngine;
using System;

public static class Weather
{
	public enum WeatherType
	{
		None,
		SmallFog,
		BigFog,
		SmallRain,
		BigRain,
		SmallSnow,
		BigSnow,
		
		Sakura,
		Sakura1,
		Bamboo,
		
		Leaf,
		Leaf1,
		Leaf2,
		Leaf3,
	}
	
	/// <summary>
	/// Indexed by the enum's integer value, so entries must stay in enum order; None maps to an
	/// empty name and is never loaded.
	/// </summary>
	private static string[] WeatherObjectName = 
	{
		string.Empty,
		"SmallFog",
		"BigFog",
		"SmallRain",
		"BigRain",
		"SmallSnow",
		"BigSnow",
		
		"Sakura",
		"Sakura1",
		"Bamboo",
		
		"Leaf",
		"Leaf1",
		"Leaf2",
		"Leaf3",
	};
	
	/// <summary>
	/// Equals the number of WeatherType members; the int overload of Random.Range excludes its
	/// upper bound, giving values 0 to 13.
	/// </summary>
	private static int WeatherTypeCount = 14;
	
	private static UnityEngine.Vector3 WeatherObjectLocalPos = new UnityEngine.Vector3(0.0f,0.0f,850.0f);
	
	public static void Create(SectionData sd, int hour)
	{
		//randam create weather
		WeatherType type = (WeatherType)UnityEngine.Random.Range(0,WeatherTypeCount);
		// Rerolls until the type is allowed, and None always passes, so the loop ends. Fog also
		// needs an hour outside 9 to 15: hour 20 allows fog, hour 12 does not.
		while(true)
		{
			//check
			if( type==WeatherType.SmallFog || type==WeatherType.BigFog )
			{
				if( sd.m_possibleFog && !(hour>=9 && hour<=15) )
				{
					break;
				}
			}
			else if( type==WeatherType.SmallRain || type==WeatherType.BigRain )
			{
				if( sd.m_possibleRain )
				{
					break;
				}
			}
			else if( type==WeatherType.SmallSnow || type==WeatherType.BigSnow )
			{
				if( sd.m_possibleSnow )
				{
					break;
				}
			}
			else if( type==WeatherType.Sakura || type==WeatherType.Sakura1 )
			{
				if( sd.m_possibleSakura )
				{
					break;
				}
			}
			else if( type==WeatherType.Bamboo )
			{
				if( sd.m_possibleBamboo )
				{
					break;
				}
			}
			else if( type==WeatherType.Leaf || type==WeatherType.Leaf1 || type==WeatherType.Leaf2 || type==WeatherType.Leaf3 )
			{
				if( sd.m_possibleLeaf )
				{
					break;
				}
			}
			else
			{
				break;
			}
			
			type = (WeatherType)UnityEngine.Random.Range(0,WeatherTypeCount);
		}
		
		if( type!=WeatherType.None )
		{
			UnityEngine.GameObject weather = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(ResourcePath.WeatherParticlePath+WeatherObjectName[(int)type])) as UnityEngine.GameObject;
			weather.name = "weather";
			
			weather.transform.parent = UnityEngine.Camera.main.transform;
			// Sits 850 units along the camera's local z, so the effect stays in view as the camera
			// moves.
			weather.transform.localPosition = WeatherObjectLocalPos;
		}
	}
	
	public static void Stop()
	{
		// GameObject.Find returns only an active object with this name, matching the name set in
		// Create.
		UnityEngine.GameObject weather = UnityEngine.GameObject.Find("weather");
		if( weather != null )
		{
			UnityEngine.Object.Destroy(weather);
		}
	}
}
