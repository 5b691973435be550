using UnityEngine;

public class AchievementsDef : MonoBehaviour {
	
	public int[] RewardAmount;
	public int[] AchievementPoint;
}
