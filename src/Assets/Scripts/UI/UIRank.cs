using UnityEngine;

/// <summary>
/// Rank of an advance mode clear on the rank board (RecordHelper.CalculateRank: 0 none, 1 to 3).
/// </summary>
public class UIRank : MonoBehaviour
{
    public tk2dSprite m_rankSprite;

    public void SetRank(int rank)
    {
        // The sprite name follows the rank number, so rank 2 uses "rank2".
        m_rankSprite.SetSprite("rank" + rank.ToString());
    }
}
