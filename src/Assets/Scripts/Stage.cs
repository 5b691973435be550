/*
 * Drives a scrolling backdrop built from six StageLayer references assigned in the inspector.
 * SetStage looks up a stage record by ID through StageCollection. It then pushes the record's
 * sprite names down to the matching layers, plus a display rate for the three layer03 slots.
 * ShiftOffset forwards one scroll offset to every layer, and each layer scales it by its own rate.
 * Reset clears every layer's sprites.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
	public StageLayer    	m_layer01;
	public StageLayer		m_layer02_U;
	public StageLayer		m_layer02_B;
	public StageLayer    	m_layer03_1;
	public StageLayer    	m_layer03_2;
	public StageLayer    	m_layer03_3;

	/// <summary>
	/// Filled through ref by GetStageCompound in SetStage and read right afterwards for sprite
	/// names and display rates.
	/// </summary>
	StageCompound			m_stageCompound;
	
	public void ShiftOffset(double offset)
	{
		m_layer01.ShiftOffset(offset);
		m_layer02_U.ShiftOffset(offset);
		m_layer02_B.ShiftOffset(offset);
		m_layer03_1.ShiftOffset(offset);
		m_layer03_2.ShiftOffset(offset);
		m_layer03_3.ShiftOffset(offset);	
	}

	public bool SetStage(string stageID)
	{
		if(!string.IsNullOrEmpty(stageID))
		{
			StageCollection stageCollection = Hermes.GetStageCollection();
			// On success the record's fields are applied layer by layer. Any layer whose sprite
			// name is empty is skipped and keeps the sprite it already had, and the method still
			// returns true.
			if( stageCollection.GetStageCompound(stageID, ref m_stageCompound) )
			{
				//Layer01
				if( !string.IsNullOrEmpty(m_stageCompound.m_layer01Sprite) )
				{
					m_layer01.SetSprite(m_stageCompound.m_layer01Sprite);
				}

				//Layer02
				if( !string.IsNullOrEmpty(m_stageCompound.m_layer02Sprite) )
				{
					// One layer02 name feeds two layers: with the name "hill", the upper layer
					// gets "hill_U" and the lower layer gets "hill_B".
					m_layer02_U.SetSprite(m_stageCompound.m_layer02Sprite+"_U");
				}

				if( !string.IsNullOrEmpty(m_stageCompound.m_layer02Sprite) )
				{
					m_layer02_B.SetSprite(m_stageCompound.m_layer02Sprite+"_B");
				}

				//Layer03_1
				if( !string.IsNullOrEmpty(m_stageCompound.m_layer03_1Sprite) )
				{
					m_layer03_1.SetSprite(m_stageCompound.m_layer03_1Sprite);
					// Only the layer03 layers take a display rate, which sets how likely each of
					// their blocks is to be active.
					m_layer03_1.SetShowRate(m_stageCompound.m_layer03_1DisplayRate);
				}

				//Layer03_2
				if( !string.IsNullOrEmpty(m_stageCompound.m_layer03_2Sprite) )
				{
					m_layer03_2.SetSprite(m_stageCompound.m_layer03_2Sprite);
					m_layer03_2.SetShowRate(m_stageCompound.m_layer03_2DisplayRate);
				}
				
				//Layer03_3
				if( !string.IsNullOrEmpty(m_stageCompound.m_layer03_3Sprite) )
				{
					m_layer03_3.SetSprite(m_stageCompound.m_layer03_3Sprite);
					m_layer03_3.SetShowRate(m_stageCompound.m_layer03_3DisplayRate);
				}

				return true;
			}
			else
			{
				Debug.Log("Cant find stage ID: "+stageID);
				return false;
			}
		}
		else
		{
			// A null or empty ID logs and returns false without touching any layer.
			Debug.Log("Stage ID is null? "+stageID);
			return false;
		}
	}

	public void Reset()
	{
		m_layer01.Reset();
		m_layer02_U.Reset();
		m_layer02_B.Reset();
		
		m_layer03_1.Reset();
		m_layer03_1.Reset();

		m_layer03_2.Reset();
		m_layer03_2.Reset();

		m_layer03_3.Reset();
		m_layer03_3.Reset();
	}
}
