/*
 * Copies the public color, which an animation can key, onto the attached sprite at Start. After
 * that it copies it on each fixed update where the two differ.
 */
using UnityEngine;

public class tk2dSpriteAnimationAdapter : MonoBehaviour
{
    tk2dBaseSprite sprite;
    public Color color = Color.white;

	// Use this for initialization
	void Start ()
    {
        sprite = this.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            sprite.color = color;
        }
	}
	
	/// <summary>
	/// Runs on the fixed timestep, so color changes follow that rate rather than the frame rate.
	/// </summary>
	void FixedUpdate ()
    {
		if(sprite != null)
        {
            if(!sprite.color.Equals(color))
            {
                sprite.color = color;
            }
        }
	}
}
