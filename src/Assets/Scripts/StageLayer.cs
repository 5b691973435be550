/*
 * Groups the StageBlocks of one backdrop layer together with the coins and loot items riding on
 * it. ShiftOffset scales the incoming offset by m_shiftRate, so layers with different rates move
 * at different speeds. It moves every block and attached item, and triggers any item that ends up
 * left of m_autoTriggerLine. Items join and leave through the Attach and Detach pairs, and
 * TriggerAllLoots fires every attached item at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageLayer : MonoBehaviour
{
	public StageBlock[]			m_blocks;
	/// <summary>
	/// Multiplier on the incoming offset: with a rate of 0.5, an offset of 10 moves this layer's
	/// blocks and items by 5.
	/// </summary>
	public double				m_shiftRate		= 1;
	
	List<Coin>					m_coinAttached 	= new List<Coin>();
	List<LootEq>				m_lootEqAttached 	= new List<LootEq>();
	List<LootExp>				m_lootExpAttached = new List<LootExp>();

	/// <summary>
	/// Local x below which an attached item is triggered during a shift; the test runs after the
	/// item has already moved.
	/// </summary>
	float						m_autoTriggerLine = -130;
	
	public void ShiftOffset(double offset)
	{
		foreach(StageBlock block in m_blocks)
		{
			block.ShiftOffset(offset*m_shiftRate);	
		}
		foreach(Coin coin in m_coinAttached)
		{
			coin.ShiftOffset((float)(offset*m_shiftRate));
			if( coin.transform.localPosition.x < m_autoTriggerLine )
			{
				coin.OnTrigger();
			}
		}	
		foreach(LootEq lootEq in m_lootEqAttached)
		{
			lootEq.ShiftOffset((float)(offset*m_shiftRate));
			if( lootEq.transform.localPosition.x < m_autoTriggerLine )
			{
				lootEq.OnTrigger();
			}
		}
		foreach(LootExp lootExp in m_lootExpAttached)
		{
			lootExp.ShiftOffset((float)(offset*m_shiftRate));
			if( lootExp.transform.localPosition.x < m_autoTriggerLine )
			{
				lootExp.OnTrigger();
			}
		}
	}

	public void SetSprite(string spriteName)
	{
		foreach(StageBlock block in m_blocks)
		{
			block.SetSprite(spriteName);
		}
	}

	public void SetShowRate(float showRate)
	{
		foreach(StageBlock block in m_blocks)
		{
			block.SetShowRate(showRate);
		}
	}

	public void AttachCoin(Coin coin)
	{
		m_coinAttached.Add(coin);
	}

	public void DetachCoin(Coin coin)
	{
		// List.Remove drops only the first matching entry, so an item attached twice stays
		// attached once.
		m_coinAttached.Remove(coin);
	}

	public void AttachLootEq(LootEq lootEq)
	{
		m_lootEqAttached.Add(lootEq);
	}

	public void DetachLootEq(LootEq lootEq)
	{
		m_lootEqAttached.Remove(lootEq);
	}

	public void AttachLootExp(LootExp lootExp)
	{
		m_lootExpAttached.Add(lootExp);
	}

	public void DetachLootExp(LootExp lootExp)
	{
		m_lootExpAttached.Remove(lootExp);
	}

	public void TriggerAllLoots()
	{
		// Fires every attached item regardless of its position; the lists themselves are not
		// cleared here.
		foreach(Coin coin in m_coinAttached)
		{
			coin.OnTrigger();
		}
		foreach(LootEq lootEq in m_lootEqAttached)
		{
			lootEq.OnTrigger();
		}
		foreach(LootExp lootExp in m_lootExpAttached)
		{
			lootExp.OnTrigger();
		}
	}
	
	public void Reset()
	{
		// Only the blocks are reset; attached items stay in their lists.
		foreach(StageBlock block in m_blocks)
		{
			block.Reset();
		}
	}
}
