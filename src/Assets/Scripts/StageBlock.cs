/*
 * One horizontally scrolling backdrop tile that wraps between local x -640 and 640, so a row of
 * tiles can scroll without end. When a tile leaves one edge it reappears at the other and re-rolls
 * whether it is active, using m_showRate. SetShowRate also rolls once when it is set. SetSprite
 * and Reset swap the tk2dSprite's image by name.
 */
using UnityEngine;

public class StageBlock : MonoBehaviour
{
	/// <summary>
	/// The wrap range is 1280 units wide, and ShiftOffset also rejects any offset whose size
	/// reaches these bounds.
	/// </summary>
	private double			m_leftBound		= -640;
	private double			m_rightBound	= 640;
	private double			m_showRate		= 1;
	
	public void ShiftOffset(double offset)
	{
		// Example: x 600 plus offset 100 gives 700, which is 60 past 640, so the tile moves to
		// -640+60 = -580 and rolls its visibility again. An offset at or beyond ±640 is logged as
		// an error and the tile does not move.
		if( offset < m_rightBound && offset > m_leftBound )
		{
			double newX = transform.localPosition.x + offset;
			if( newX > m_rightBound )
			{
				double diff = newX - m_rightBound;
				transform.localPosition = new Vector3((float)(m_leftBound+diff), transform.localPosition.y, transform.localPosition.z);

				//RandomDisplay
				float rand = Random.Range(0f, 1f);
				if( rand < m_showRate )
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			else if( newX < m_leftBound )
			{
				double diff = m_leftBound - newX;
				transform.localPosition = new Vector3((float)(m_rightBound-diff), transform.localPosition.y, transform.localPosition.z);	

				//RandomDisplay
				float rand = Random.Range(0f, 1f);
				if( rand < m_showRate )
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				// Inside the bounds the tile just moves and keeps its current active state.
				transform.localPosition = new Vector3((float)newX, transform.localPosition.y, transform.localPosition.z);	
			}
		}
		else
		{
			Debug.LogError("Illegal scene block offset: "+offset);
		}
	}

	public void SetSprite(string spriteName)
	{
		tk2dSprite tsprite = GetComponent<tk2dSprite>();
		tsprite.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zs_"+spriteName), "zs_"+spriteName);
		// A null or empty name, or the name "Empty", hides the sprite by scaling it to zero; any
		// other name restores unit scale.
		if( string.IsNullOrEmpty(spriteName) || spriteName == "Empty" )
		{
			tsprite.scale = new Vector3(0,0,0);
		}
		else
		{
			tsprite.scale = new Vector3(1,1,1);
		}
	}

	public void SetColor(UnityEngine.Color color)
	{
		tk2dSprite tsprite = GetComponent<tk2dSprite>();
		tsprite.color = color;
	}

	/// <summary>
	/// A rate of 0 keeps the tile inactive, and a rate of 0.3 makes it active on roughly 30% of
	/// rolls. The roll happens here and again on each wrap.
	/// </summary>
	public void SetShowRate(float showRate)
	{
		m_showRate = showRate;
		
		//first display
		float rand = Random.Range(0f, 1f);
		
		if( rand < m_showRate )
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		tk2dSprite tsprite = GetComponent<tk2dSprite>();
		// Unlike SetSprite, this adds no "zs_" prefix and leaves the sprite's scale unchanged.
		tsprite.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("Empty"), "Empty");
	}
}
