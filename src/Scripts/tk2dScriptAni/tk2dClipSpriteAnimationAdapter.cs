/*
 * Exposes a clipped sprite's clip corners as plain fields that an animation can key. Each frame it
 * copies them to the sprite and rebuilds only when they differ. It also runs in edit mode, so
 * keyed changes show in the editor.
 */
using UnityEngine;

/// <summary>
/// Unityのアニメーションでの操作の為
/// </summary>
[ExecuteInEditMode]
public class tk2dClipSpriteAnimationAdapter : MonoBehaviour
{
    public Vector2 clipBottomLeft;
    public Vector2 clipTopRight;

    private tk2dClippedSprite sprite;
	
	// Use this for initialization
	void Start ()
    {
        sprite = GetComponent<tk2dClippedSprite>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(sprite != null)
        {
            if(sprite._clipBottomLeft != clipBottomLeft || sprite._clipTopRight != clipTopRight)
            {
                sprite._clipBottomLeft = clipBottomLeft;
                sprite._clipTopRight = clipTopRight;
                sprite.Build();
            }
        }
	}
}
