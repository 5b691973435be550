/// <summary>
/// Holds the Resources-relative paths the game loads from, as public static strings that are
/// neither const nor readonly. Entries ending in a slash are folder prefixes that callers join with
/// a name: SoundPath + "hit" gives "Sounds/hit" for GrabAudioClip, and SharePrefabPath +
/// LoadingObjectName gives "Prefabs/Shared/LoadingObject" for GameWiz. The other entries name a
/// single asset without an extension, as Resources.Load expects. The arrays list several names used
/// with one prefix. Because the fields are writable, assigning one changes every later load that
/// reads it.
/// </summary>
public class ResourcePath
{
    public static string GameWizPrefab                      = "Prefabs/Framework/_GameWiz";

    // SoundPath
    public static string SoundPath = "Sounds/";
    
    // TextPaths
    public static string TrivialDataPath                    = "Data/Trivial/";
    public static string LocalizedDataPath                  = "Data/Localized/";
    
    // LangFileNames
    public static string LinesFileName                      = "Lines";
    public static string NPCLinesFileName                   = "NPCLines";
    public static string[] LocalizedStringsFileName         = {                                                                "GeneralStrings",
                                                                                                                               "SkillStrings",
                                                                                                                               "UnitStrings",       
                                                                                                                               "NPCStrings",
                                                                                                                               "PlotSpeakerName",
                                                                                                                               "EquipmentStrings",
                                                                                                                               "AdditionStrings",
                                                                                                                               "FormationStrings",
                                                                                                                               "TutorialStrings",
                                                                                                                               "AchievementStrings",
                                                                                                                               "PlotTitleStrings",
                                                                                                                               "ArenaLineStrings",
                                                              };
    public static string PlotCollectionXMLFile              = "Data/Nonlocalized/Plot/PlotCollection";
    public static string PlotXMLDir                         = "Data/Nonlocalized/Plot/";
    public static string NPCCollectionXMLFile               = "Data/Nonlocalized/NPC/NPCCollection";
    public static string NPCXMLFile                         = "Data/Nonlocalized/NPC/NPC";
    public static string StageCollectionXMLFile             = "Data/Nonlocalized/Stage/Stage";
    public static string UnitDataCollectionXMLFile          = "Data/Nonlocalized/UnitData/UnitData";
    public static string SkillXMLFile                       = "Data/Nonlocalized/SkillData/SkillData";
    public static string SkillSpXMLFile                     = "Data/Nonlocalized/SkillData/SkillSpecific";
    public static string EffectSpXMLFile                    = "Data/Nonlocalized/EffectData/EffectSpecific";
    public static string ChapterXMLFile                     = "Data/Nonlocalized/ChapterData/ChapterData";
    public static string SoundSpXMLFile                     = "Data/Nonlocalized/MiscData/SoundSpecific";
    public static string LocalizedStringDataXMLFile         = "Data/Nonlocalized/LocalizedStringData/LocalizedStringData";
    public static string EquipmentXMLFile                   = "Data/Nonlocalized/Equipment/EquipmentCollection";
    public static string AdditionXMLFile                    = "Data/Nonlocalized/Equipment/AdditionCollection";
    
    //// Character Prefabs
    public static string CharacterAniSpritePath             = "Prefabs/Characters/";
    public static string CharacterEmoAniSpritePath          = "Prefabs/CharacterEmotions/";
    public static string NPCAniSpritePath                   = "Prefabs/NPCs/";
    public static string CharacterShadowSprite              = "Prefabs/Misc/CharacterShadow";
    
    //// Arena
    public static string HitNumObject                       = "Prefabs/Arena/HitNumObjectN";
    public static string HealNumObject                      = "Prefabs/Arena/HealNumObjectN";
    public static string HPBarObject                        = "Prefabs/Arena/HPBarObject";
    public static string CastBarObject                      = "Prefabs/Arena/CastBarObject";
    public static string MissionFailedObject                = "Prefabs/Arena/MissionFailed";
    public static string LootEqObject                       = "Prefabs/Arena/LootEq";
    public static string EyeObjectPath                      = "Prefabs/Arena/TeamEye/";
    public static string LootCoinPath                       = "Prefabs/Coin/";
    public static string[] LootCoinObjectNames              = { "SmallCopper", "MidCopper", "MidSilver", "MidGold" };
    public static string TutorialObject                     = "Prefabs/Tutorials/Tutorial";
    public static string LootExpObject                      = "Prefabs/Arena/LootExp";

    //// Shared prefabs
    public static string SharePrefabPath                    = "Prefabs/Shared/";
    public static string LineBubbleObjectName               = "LineBubble";
    public static string ChapterTitleObjectName             = "ChapterTitleObject";
    public static string LoadingObjectName                  = "LoadingObject";

    //// Targeting Stuff
    public static string TargetGroundObjectName             = "TargetGround";
    public static string TargetNPCObjectName                = "TargetNPC";
    public static string TargetEnemyObjectName              = "TargetEnemy";

    //// Some Dialog
    public static string SkillInfoDialogObjectName          = "SkillInfoDialog";
    public static string UpgradeConfirmDialogObjectName     = "UpgradeConfirmDialog";
    public static string AchievementDialogObjectName        = "AchievementDialog";

    //// SystemDef
    public static string SystemDefPrefabPath                = "Prefabs/SystemDef/";
    public static string TimeAmbientColorDefObjectName      = "TimeAmbientColorDef";
    public static string DropRateDefObjectName              = "DropRateDef";
    public static string AchievementsDefObjectName          = "AchievementsDef";

    //// Team Formation
    public static string TeamFormationBodyObject            = "Prefabs/Formation/FormationBody";

    //// SharedInventoryObject
    public static string StorageBodyObject                  = "Prefabs/Storage/StorageBody";

    public static string ItemDialogObject                   = "Prefabs/Shared/ItemDialog";
    
    public static string ItemDialogTomeObject               = "Prefabs/Shared/ItemDialog_Tome"; 

    // Trade related
    public static string TradeBodyObject                    = "Prefabs/Trade/TradeBody";
    public static string ShopBodyObject                     = "Prefabs/Shop/ShopBody";

    // Buddy Collection stuff
    public static string BuddyCollectionBodyObject          = "Prefabs/BuddyCollection/BuddyCollectionBody";
    public static string BulletinBoardBodyObject            = "Prefabs/BulletinBoard/BulletinBoardBody";
    public static string JukeboxBodyObject                  = "Prefabs/Jukebox/JukeboxBody";

    // Map related
    public static string MapBodyObject                      = "Prefabs/Maps/MapBody";

    // Misc. Animations
    public static string ProjectilePath                     = "Prefabs/Projectiles/";

    // Particles
    public static string ParticlePath                     = "Prefabs/ArenaParticals/";
    public static string WeatherParticlePath              = "Prefabs/WeatherParticle/";
    
    // Animation
    public static string AnimationPath                      = "Animations/";

    // Testing WP8 store
    public static string TestWP8StoreXML                    = "Data/Nonlocalized/MiscData/TestWP8Store";

    // Skill Visual Prefab Path
    public static string SkillVisualPrefabPath              = "Prefabs/SkillVisual/";

    public static string TrueTypeFontPath                   = "TrueTypeFonts/";
}
