/*
 * Debug overlay with three buttons, each passing an app storage path to Console.Out. OnGUI lays
 * them out on a 480 by 320 virtual canvas scaled to the screen.
 */
using UnityEngine;

public class MineProbe : MonoBehaviour {

	private Vector2 m_scrollPos = new Vector2();

	void OnGUI()

	{

		float screenWidth, screenHeight, width, height, scaleX, scaleY;

		width = 480;
		height = 320;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// Each axis is scaled separately: a 960 by 640 screen gives 2 on both axes, and the
		// 320-wide area at x 80 sits centered.
		scaleX = screenWidth / width;
		scaleY = screenHeight / height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
		
		
		
		
		GUILayout.BeginArea(new Rect(80, 0, 320, 320));
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		m_scrollPos = GUILayout.BeginScrollView(m_scrollPos);
		GUILayout.FlexibleSpace();
		
		GUI.backgroundColor = Color.white;
		
		GUILayout.BeginVertical();
		if(GUILayout.Button("Show Presist Path"))
		{
			Console.Out(Application.persistentDataPath);
		}
		
		if(GUILayout.Button("Show Data Path"))
		{
			Console.Out(Application.dataPath);
		}
		
		if(GUILayout.Button("Show documents Path"))
		{
			Console.Out(GetiPhoneDocumentsPath());
		}
		
		
		GUILayout.EndVertical();
		
		
		
		GUILayout.EndScrollView();
		
		
		GUILayout.EndHorizontal();
		
		
		
		GUILayout.EndArea();		
	}
	
	
	
	public string GetiPhoneDocumentsPath() 
	{ 
		// Your game has read+write access to /var/mobile/Applications/XXXXXX/Documents 
		// Application.dataPath returns              ... 
		// /var/mobile/Applications/XXXXXX/myApp.app/Data 
		string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5); 
		path = path.Substring(0, path.LastIndexOf('/')); 
		return path + "/" + "Documents"; 
	} 
}
