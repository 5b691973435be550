/*
 * Named colour constants as public static Color fields, each built from red, green and blue
 * components in the 0 to 1 range.
 */
using UnityEngine;

public static class ColorDef
{
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so every colour here is opaque. The
	/// fields are not readonly, so assigning one changes it for every reader.
	/// </summary>
	public static Color Orange = new Color(1.0f, 0.600f, 0.2f);
	public static Color ForestGreen = new Color(0.13333334f, 0.54509807f, 0.13333334f);
	public static Color Olive = new Color(0.5019608f, 0.5019608f, 0.0f);
	public static Color Lime = new Color(0.7490196f, 1.0f, 0.0f);
	public static Color Golden = new Color(1.0f, 0.84313726f, 0.0f);
	public static Color Goldenrod = new Color(0.85490197f, 0.64705884f, 0.1254902f);
	public static Color Maroon = new Color(0.5019608f, 0.0f, 0.0f);
	public static Color Crimson = new Color(0.8627451f, 0.078431375f, 0.23529412f);
	public static Color Teal = new Color(0.0f, 0.5019608f, 0.5019608f);
	public static Color Azure = new Color(0.0f, 0.49803922f, 1.0f);
	public static Color RoyalBlue = new Color(0.03137255f, 0.29803923f, 0.61960787f);
	public static Color Chartreuse = new Color(0.49803922f, 1.0f, 0.0f);
}
