// The camp's prefabs beyond a blank tree: the chapter title's animation, whose events (the boom, the end)
// drive ChapterTitle as the art's clip does.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterCamp()
    {
        Resources.RegisterPrefab(ResourcePath.SharePrefabPath + ResourcePath.ChapterTitleObjectName, asset =>
            asset.GetComponent<Animation>().clip = Clip("ChapterTitle", 4f, Event("PlayBoom", 1f), Event("Finish", 4f)));
    }

    public static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        clip.events = events;
        return clip;
    }

    public static AnimationEvent Event(string functionName, float time)
    {
        return new AnimationEvent { functionName = functionName, time = time };
    }
}
