/// <summary>
/// What the Camp scene chose to play, kept across the switch to the Play scene.
/// SelectChapter stays -1 until a section is chosen (Play scene opened directly).
/// </summary>
public static class CrossSceneVars
{
	public static SectionData.Mode Mode = SectionData.Mode.Story;
	public static ChapterCollection.LineType LineType = ChapterCollection.LineType.Main;
	public static int SelectChapter = -1;
	public static int SelectSection = 1;
}
