/*
 * One inventory grid cell. It shows an equipment icon and a glow effect for that item's quality,
 * and opens the item dialog through the stored delegate when tapped. The three Set methods all set
 * the icon and glow. Only the overload that takes a character greys the cell out when that
 * character cannot equip the item. Clear removes the glow and the delegate, so a tap on an empty
 * cell does nothing.
 */
using UnityEngine;

public class UIInvGrid : MonoBehaviour 
{
	private static Color USABLE_COLOR = Color.white;
	/// <summary>
	/// The grey used for cells the displayed character cannot equip.
	/// </summary>
	private static Color UNUSABLE_COLOR = Util.ColorConvert(150, 150, 150);
	
	public tk2dSprite m_equipmentIcon;
	public tk2dSprite m_gridSprite;
	
	private Equipment m_displayingEquipment;
	
	private UIStorageBody.ShowEquipItemDialogDelegate m_showEquipItemDialogDelegate;
	
	private GameObject m_glowGameObject = null;
	
	/// <summary>
	/// Indexed by the quality enum's integer value. Index 0 is empty and matches the default
	/// quality, for which no glow is created.
	/// </summary>
	private static string[] QUALITYGLOW_OBJECT_NAME = new string[] {
		string.Empty,
		"ItemGlowGreen",
		"ItemGlowBlue",
		"ItemGlowPurple",
		"ItemGlowOrange",
		"ItemGlowGolden",
		"ItemGlowBlack"
	};
		
	public void SetDisplayingEquipment(Equipment equipment, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate)
	{
		m_displayingEquipment = equipment;
		m_showEquipItemDialogDelegate = showEquipItemDialogDelegate;
		
		// GetType() compares exact types, so a subclass of Armor, Weapon or Trinket falls through
		// to the "Empty" icon.
		if(m_displayingEquipment.GetType()==typeof(Armor))
		{			
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Weapon))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Trinket))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else
		{
			m_equipmentIcon.SetSprite("Empty");		
		}

		// The icon is set before the glow. Any glow left from earlier contents is destroyed inside
		// AddGlowByQuality.
		this.AddGlowByQuality(equipment.Quality());
		
		m_gridSprite.color = USABLE_COLOR;
		
		m_equipmentIcon.color = USABLE_COLOR;
	}
	
	/// <summary>
	/// Destroys the previous glow first, so refilling a cell never stacks glows. The new glow is
	/// parented to the cell, slightly in front of it at local z -0.1.
	/// </summary>
	private void AddGlowByQuality(Equipment.EquipmentQuality eQuality)
	{
		if(m_glowGameObject != null)
		{
			Destroy(m_glowGameObject);
			m_glowGameObject = null;
		}
		
		if(eQuality != default(Equipment.EquipmentQuality))
		{
			// Cast to int and used as an index into the table, so every non-default quality value
			// must have an entry there.
			m_glowGameObject = Instantiate(Resources.Load(ResourcePath.ParticlePath + QUALITYGLOW_OBJECT_NAME[(int)eQuality])) as GameObject;
			m_glowGameObject.transform.parent = transform;
			m_glowGameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
		}
	}

	
	/// <summary>
	/// Same as the first overload, except the cell and icon colours show whether the given
	/// character is allowed to equip this item.
	/// </summary>
	public void SetDisplayingEquipment(Equipment equipment, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate, SaveCharacter currentDisplayingCharacter)
	{
		m_displayingEquipment = equipment;
		m_showEquipItemDialogDelegate = showEquipItemDialogDelegate;
		
		if(m_displayingEquipment.GetType()==typeof(Armor))
		{			
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Weapon))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Trinket))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else
		{
			m_equipmentIcon.SetSprite("Empty");		
		}		

		this.AddGlowByQuality(equipment.Quality());
		
		if(currentDisplayingCharacter.IsLegalToEquip(equipment))
		{
			m_gridSprite.color = USABLE_COLOR;
			
			m_equipmentIcon.color = USABLE_COLOR;			
		}
		else
		{
			m_gridSprite.color = UNUSABLE_COLOR;
			
			m_equipmentIcon.color = UNUSABLE_COLOR;			
		}
	}
	
	/// <summary>
	/// Shows items in a trade list. The cell is always coloured as usable, whatever character is
	/// open.
	/// </summary>
	public void SetDisplayingTradeEquipment(Equipment equipment, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate)
	{
		m_displayingEquipment = equipment;
		m_showEquipItemDialogDelegate = showEquipItemDialogDelegate;
		
		if(m_displayingEquipment.GetType()==typeof(Armor))
		{			
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Weapon))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else if(m_displayingEquipment.GetType()==typeof(Trinket))
		{
			m_equipmentIcon.SetSprite(m_displayingEquipment.SpriteName());		
		}
		else
		{
			m_equipmentIcon.SetSprite("Empty");		
		}
		
		this.AddGlowByQuality(equipment.Quality());
		
		m_gridSprite.color = USABLE_COLOR;
		
		m_equipmentIcon.color = USABLE_COLOR;
	}
	
	
	/// <summary>
	/// Resets the cell to empty. Because the delegate is cleared, OnGridBtn makes no call until one
	/// of the Set methods runs again.
	/// </summary>
	public void Clear()
	{
		if(m_glowGameObject != null)
		{
			Destroy(m_glowGameObject);
			m_glowGameObject = null;
		}
		
		m_displayingEquipment = null;
		m_equipmentIcon.SetSprite("Empty");		
		m_showEquipItemDialogDelegate = null;		
		m_gridSprite.color = USABLE_COLOR;		
		m_equipmentIcon.color = USABLE_COLOR;
	}
		
	private void OnGridBtn()
	{
		if(m_showEquipItemDialogDelegate!=null)
		{
			m_showEquipItemDialogDelegate(m_displayingEquipment);
		}
	}
}
