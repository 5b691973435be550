/*
 * Builds and drives one combatant on the duel field. The constructor turns unit, level and gear
 * data into stats and attaches skills plus, for the ally team, one combat item. It then creates
 * the body sprite, shadow, health bar, cast bar, line bubble and selector under a root object
 * placed on the arena. Run advances one frame: it ticks the current behavior, attack timers,
 * skills, items and effects, and regenerates ally stamina and mana. FormUp and Assemble swap in
 * scripted behaviors, and ReadyToMarch and AssembleDone report when they finish. CleanUp drops
 * references and destroys the root hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unit on the duel field.
/// </summary>
public partial class Unit : Blackboard
{
    // Unit state
    private UnitDefine.UnitFacing m_unitFacing;

    /// <summary>
    /// TK2DSprite animator for both output in op & ed.
    /// </summary>
    private tk2dSpriteAnimator m_bodySpriteAnimator;
    /// <summary>
    /// Null when useEmo is false or no emotion prefab exists for the character, so every use below
    /// checks it first.
    /// </summary>
    private tk2dSpriteAnimator m_emotionSpriteAnimator;
    /// <summary>
    /// Root of the unit's scene hierarchy, parented to the arena; its local x/y is the unit's
    /// position on the field, and destroying it removes every child object created in the
    /// constructor.
    /// </summary>
    private GameObject m_unitRoot;

    // Data caches
    private UnitDefine.Role m_role;
    /// <summary>
    /// Vertical offset from the body sprite used to stack the health bar, cast bar, line bubble,
    /// hit numbers and above-head particles; replaced from unit data in the constructor.
    /// </summary>
    private float m_unitHeight = 20.0f;
    /// <summary>
    /// Two launch offsets selected by the integer value of m_unitFacing when projectiles are fired;
    /// the constructor replaces this default array with the one from unit data.
    /// </summary>
    private Vector3[] m_projectileLaunchPositionFix = new Vector3[] { new Vector3(15f, -9f, -0.01f), new Vector3(-15f, -9f, -0.01f) };
    /// <summary>
    /// Vertical offset where projectiles aim and where hit and cleanse particles appear on this
    /// unit.
    /// </summary>
    private float m_projectileHitHeightFix = -9.0f;
    private bool m_effectProjectile;
    private UnitDefine.AttackAct m_attackAct;

    /// <summary>
    /// These stat defaults are all overwritten by the constructor from the equipped and
    /// formation-buffed stats or level data.
    /// </summary>
    private int m_maxHP = 50;
    private int m_maxMP = 20;
    private int m_maxSP = 100;
    private int m_atk = 2;
    private int m_def = 1;
    private float m_rng = 130.0f;
    /// <summary>
    /// Base attack interval in seconds: SwipeWeapon sets the attack cooldown to this times
    /// m_aSpdModFactor, so a larger value means slower attacks.
    /// </summary>
    private float m_aSpd = 1.0f;
    private string m_projectileName = string.Empty;
    /// <summary>
    /// Indexed by m_swipeWeaponType, which is either 0–3 from the random swing pick or the integer
    /// value of AtkE, so the arrays from unit data must cover all of those indices.
    /// </summary>
    private string[] m_hitParticleName = new string[5];
    private string[] m_hitSoundName = new string[5];

    /// <summary>
    /// Current pools; the constructor sets all three to their maxima once stats and skills are in
    /// place.
    /// </summary>
    private int m_currentHP = 50;
    private int m_currentMP = 20;
    private int m_currentSP = 100;
    /// <summary>
    /// Seconds carried toward the next regeneration tick; each keeps its remainder after a tick and
    /// resets to zero while its pool is full.
    /// </summary>
    private float m_accMPRecoverTime;
    private float m_accSPRecoverTime;
    private float m_MPRecoverCycleTime = 5.0f;
    /// <summary>
    /// Flat stamina added per stamina cycle; mana instead recovers m_mpRecoverRate of max MP per
    /// mana cycle.
    /// </summary>
    private int m_SPRecoverAmount;
    private float m_mpRecoverRate = 0.05f;
    private float m_SPRecoverCycleTime = 1.0f;
    /// <summary>
    /// Flat amounts the attacker regains on every damage hit it lands through TakeDamage or
    /// TakePercentageOfCurrentHealthDamage.
    /// </summary>
    private int m_lifeSteal;
    private int m_manaSteal;
    /// <summary>
    /// A non-melee unit whose target is closer than this on the x axis swings with the AtkE clip
    /// instead of firing.
    /// </summary>
    private float m_rangerMeleeDistance = 50.0f;
    /// <summary>
    /// Distance under which a target counts as too near; KeepNearDistanceFromTarget also uses it as
    /// the margin from the arena edges.
    /// </summary>
    private float m_rngNearXLimit = 40.0f;
    /// <summary>
    /// Units must be within this vertical gap of their target to count as in attack range.
    /// </summary>
    private float m_rngYLimit = 15.0f;

    /// <summary>
    /// Seconds from the start of a swing until its damage lands in CoolDownSwipe.
    /// </summary>
    private float m_swipeHitDelay = 0.4f;
    /// <summary>
    /// Seconds a swing locks the unit; recomputed from the AtkA clip's frame count in the
    /// constructor and in SetAtkClipFPS.
    /// </summary>
    private float m_swipeLockDelay = 0.67f;
    private Arena m_arenaRef;
    private Arena.TeamType m_teamType;
    /// <summary>
    /// Remaining seconds before the next swing; only counts down while the default AI is active.
    /// </summary>
    private float m_atkCoolDown;
    private float m_swipeLockCoolDown;
    private float m_swipeHitCoolDown;
    /// <summary>
    /// Index of the clip used for the current swing, also used to pick the hit particle and sound.
    /// </summary>
    private int m_swipeWeaponType;
    private string m_characterID = string.Empty;
    /// <summary>
    /// Idle timing used by the idle behavior: PlanForSomething picks a target in 1–2 seconds and
    /// AddAccumulateIdleTime fills the accumulator.
    /// </summary>
    private float m_accumulateIdleTime;
    private float m_targetIdleTime;
    /// <summary>
    /// Set whenever a target point is chosen and cleared on arrival; FormUp, Assemble and their
    /// polling methods rely on this flag.
    /// </summary>
    private bool m_hasATargetPoint;
    /// <summary>
    /// True only while the target point came from a player move command.
    /// </summary>
    private bool m_hasAssignedATargetPoint;
    /// <summary>
    /// True while the attack target came from a player command; most Target* methods then keep the
    /// current target instead of querying the arena.
    /// </summary>
    private bool m_hasAssignedAttackTarget;
    private Vector2 m_targetPoint = Vector2.zero;
    private Unit m_targetUnit;
    /// <summary>
    /// Attacker chosen by a successful aggro roll; CoolDownSwipe moves it into m_targetUnit after
    /// the next hit lands.
    /// </summary>
    private Unit m_tempSwitchAggroUnit;
    private float m_movSpd;
    /// <summary>
    /// Multipliers set by skills and effects, applied on top of base movement speed, attack
    /// interval, defense and attack.
    /// </summary>
    private float m_movSpdModFactor = 1.0f;
    private float m_aSpdModFactor = 1.0f;
    private float m_defModFactor = 1.0f;
    private float m_atkModFactor = 1.0f;
    private bool m_resistToCC;
    private bool m_immueToInterrupt;
    private bool m_taunted;
    private bool m_invulnerable;
    private bool m_feedback;
    /// <summary>
    /// Recomputed every Run from the active effects; while true, any damage taken schedules fear
    /// and seal effects to end.
    /// </summary>
    private bool m_crowdControlled;
    /// <summary>
    /// While true, Run skips the AI tick and attack timers.
    /// </summary>
    private bool m_stunned;
    private bool m_isCasting;
    /// <summary>
    /// Spawn position, reused as the destination when FormUp sends the unit back into formation.
    /// </summary>
    private Vector2 m_formUpPoint = Vector2.zero;
    private List<Effect> m_effects = new List<Effect>();
    /// <summary>
    /// Effects to end and remove at the end of the current or next Run; removal is deferred because
    /// m_effects cannot change while it is being iterated.
    /// </summary>
    private List<Effect> m_scheduledWearOffEffectThisFrame = new List<Effect>();
    /// <summary>
    /// Skills in the order they were attached; this order decides which UI skill button and which
    /// index of the script API each skill gets.
    /// </summary>
    private List<Skill> m_skills = new List<Skill>();
    /// <summary>
    /// Behavior ticked each frame; null means the unit does nothing. Skills and scripts replace it,
    /// and SwitchToDefaultAI restores m_defaultAi.
    /// </summary>
    private Behavior m_ai;
    private Behavior m_defaultAi;
    private List<CombatItem> m_combatItems = new List<CombatItem>();
    /// <summary>
    /// Item count supplied from outside through UpdateCombatItemCount and passed to each combat
    /// item's Run.
    /// </summary>
    private int m_combatItemCount;

    // Visible
    private HealthBar m_healthBar;
    private CastBar m_castBar;
    private LineBubble m_lineBubble;
    private UIArenaTeamUnit m_uiArenaTeamUnit;

    /// <summary>
    /// Hit-number colors indexed by the team type's integer value, so only the first two team
    /// values have a color.
    /// </summary>
    private Color[] HitNumColorDefine = new Color[] { Color.gray, Color.red };
    private Color m_hitNumColor = Color.white;
    private UIActionButtonSet m_uiActionButtonSet;
    private UIUnitActionButtons m_uiUnitSkillButtons;
    private GameObject m_animationHook;
    private Arena.UnitDeadDelegate m_unitDeadDelegate;
    /// <summary>
    /// Starts false, so manual skill casting stays blocked until SetSkillCastEnable(true) is
    /// called.
    /// </summary>
    private bool m_enableSkillCast;

    private UnitDefine.UnitTacticType m_tacticType;
    private bool m_isSummoned;

    // Data Caches
    private UnitData m_unitDataCache;
    private UnitLevelData m_unitLevelDataCache;

    // Objects
    private GameObject m_selectorObject;

    /// <summary>
    /// Constructor of Unit.
    /// </summary>
    public Unit(Arena.TeamType teamType, string characterID, UnitData unitData, UnitLevelData unitLevelData, Arena arena, Vector2 position, Arena.UnitDeadDelegate unitDeadDelegate, UnitDefine.UnitTacticType tacticType, int techLevel, int spellLevel, bool isSummoned, Weapon weapon, Armor armor, Trinket trinket, int formationType, bool useEmo, Color presentColor)
    {
        // Data Caches
        m_unitDataCache = unitData;
        // The constructor's order matters: stats come first, then skills and the combat item
        // (their Setup calls receive this partly built unit), then current pools, scene objects
        // and finally the AI built from the attached skills.
        m_unitLevelDataCache = unitLevelData;
        m_arenaRef = arena;
        m_unitDeadDelegate = unitDeadDelegate;
        // Data
        m_characterID = characterID;
        m_teamType = teamType;
        m_tacticType = tacticType;
        // Picks gray or red by team; the indexing would fail for a team value past the second.
        m_hitNumColor = HitNumColorDefine[(int)teamType];
        m_unitHeight = unitData.m_unitHeight;
        m_projectileLaunchPositionFix = unitData.m_projectileLaunchPositionFix;
        m_projectileHitHeightFix = unitData.m_projectileHitHeightFix;
        m_maxSP = unitLevelData.m_maxSP;
        m_rng = unitLevelData.m_rng;
        m_role = unitData.m_role;
        m_projectileName = unitData.m_projectileName;
        m_effectProjectile = unitData.m_isEffectProjectile;
        m_attackAct = unitData.m_attackAct;
        m_hitParticleName = unitData.m_hitPartical;
        m_hitSoundName = unitData.m_hitSound;

        // Gear adds to the base stats first and the formation bonus applies on top of that result;
        // the final values become the unit's maxima and rates.
        EquippedUnitStats equippedStats = new EquippedUnitStats(unitData, unitLevelData, armor, weapon, trinket);
        FormationBuffedStats buffedStats = new FormationBuffedStats(equippedStats, formationType);
        m_maxHP = buffedStats.MaxHP;
        m_maxMP = buffedStats.MaxMP;
        m_atk = buffedStats.Atk;
        m_def = buffedStats.Def;
        m_aSpd = buffedStats.ASpd;
        m_movSpd = buffedStats.MoveSpeed;
        m_SPRecoverAmount = buffedStats.StamRecoverAmount;
        m_mpRecoverRate = buffedStats.ManaRecoverPercentRate;
        m_lifeSteal = buffedStats.LifeSteal;
        m_manaSteal = buffedStats.ManaSteal;
        m_MPRecoverCycleTime = UnitDefine.BASE_MANA_RECOVER_CYCLETIME;
        m_SPRecoverCycleTime = UnitDefine.BASE_STAM_RECOVER_CYCLETIME;
        m_resistToCC = unitData.m_resistToCC;
        m_immueToInterrupt = unitData.m_immueToInterrupt;
        m_isSummoned = isSummoned;

        // Attach skills
        if (!string.IsNullOrEmpty(unitData.m_skill1)) {
            // A positive techLevel overrides the level data's skill level; a level of 0 means the
            // skill is not attached at all.
            int skill1Level = techLevel > 0 ? techLevel : unitLevelData.m_specifySkill1Level;
            if (skill1Level > 0) {
                SkillData skill1Data = Hermes.GetSkillData(unitData.m_skill1);
                if (skill1Data != null) {
                    // Skill level N reads entry N-1 of the skill's level list, so the list must
                    // have at least N entries.
                    Skill tech = new Skill(unitData.m_skill1, skill1Level - 1, skill1Data.m_skillUse, skill1Data.m_skillLevelDataList[skill1Level - 1]);
                    tech.Setup(this);
                    m_skills.Add(tech);
                } else {
                    Debug.LogWarning("Skill level data is null. Please check it: " + unitData.m_skill1);
                }
            }
        }

        if (!string.IsNullOrEmpty(unitData.m_skill2)) {
            int skill2Level = spellLevel > 0 ? spellLevel : unitLevelData.m_specifySkill2Level;
            if (skill2Level > 0) {
                SkillData skill2Data = Hermes.GetSkillData(unitData.m_skill2);
                if (skill2Data != null) {
                    Skill spell = new Skill(unitData.m_skill2, skill2Level - 1, skill2Data.m_skillUse, skill2Data.m_skillLevelDataList[skill2Level - 1]);
                    spell.Setup(this);
                    m_skills.Add(spell);
                } else {
                    Debug.LogWarning("Skill level data is null. Please check it: " + unitData.m_skill2);
                }
            }
        }

        if (!string.IsNullOrEmpty(unitData.m_skill3)) {
            // The third and fourth skills take their level only from the level data, with no
            // override parameter.
            int skill3Level = unitLevelData.m_specifySkill3Level;
            if (skill3Level > 0) {
                SkillData skill3Data = Hermes.GetSkillData(unitData.m_skill3);
                if (skill3Data != null) {
                    Skill trigger3 = new Skill(unitData.m_skill3, skill3Level - 1, skill3Data.m_skillUse, skill3Data.m_skillLevelDataList[skill3Level - 1]);
                    trigger3.Setup(this);
                    m_skills.Add(trigger3);
                } else {
                    Debug.LogWarning("Skill level data is null. Please check it: " + unitData.m_skill3);
                }
            }
        }

        if (!string.IsNullOrEmpty(unitData.m_skill4)) {
            int skill4Level = unitLevelData.m_specifySkill4Level;
            if (skill4Level > 0) {
                SkillData skill4Data = Hermes.GetSkillData(unitData.m_skill4);
                if (skill4Data != null) {
                    Skill trigger4 = new Skill(unitData.m_skill4, skill4Level - 1, skill4Data.m_skillUse, skill4Data.m_skillLevelDataList[skill4Level - 1]);
                    trigger4.Setup(this);
                    m_skills.Add(trigger4);
                } else {
                    Debug.LogWarning("Skill level data is null. Please check it: " + unitData.m_skill4);
                }
            }
        }

        // Attach combat items after all skills.
        if (teamType == Arena.TeamType.Ally) {
            // Ally units always get this one combat item; enemy units get none.
            CombatItem item = new CombatItem("00900000");
            item.Setup(this);
            m_combatItems.Add(item);
        }

        // perform initializations after passive skill setup.
        m_currentHP = m_maxHP;
        // Current MP and SP, like HP above, start full, and only after every skill and item Setup
        // call has run.
        m_currentMP = m_maxMP;
        m_currentSP = m_maxSP;

        // Create character objects
        GameObject bodySprite = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.CharacterAniSpritePath + characterID));
        // UnitRef lets code holding the body sprite object find this Unit again.
        bodySprite.name = "character";
        UnitRef unitRef = bodySprite.AddComponent<UnitRef>();
        unitRef.ContainUnit = this;
        GameObject shadowSprite = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.CharacterShadowSprite));
        shadowSprite.name = "shadow";
        GameObject hpBarObject = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.HPBarObject));
        m_healthBar = hpBarObject.GetComponent<HealthBar>();
        m_healthBar.name = "healthbar";
        GameObject castBarObject = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.CastBarObject));
        m_castBar = castBarObject.GetComponent<CastBar>();
        m_castBar.name = "castBar";
        GameObject lineBubbleObject = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.LineBubbleObjectName));
        m_lineBubble = lineBubbleObject.GetComponent<LineBubble>();
        m_lineBubble.name = "lineBubble";
        // Get component for animation
        m_bodySpriteAnimator = bodySprite.GetComponent<tk2dSpriteAnimator>();
        // Setup animation per character
        m_unitRoot = new GameObject();
        // The root object is named after the character ID.
        m_unitRoot.name = characterID;
        // Separate hook 30 units up, the same height as the body sprite, that later receives the
        // seal object from TurnToSealObject.
        m_animationHook = new GameObject();
        m_animationHook.transform.parent = m_unitRoot.transform;
        m_animationHook.transform.localPosition = new Vector3(0.0f, 30.0f, -0.02f);
        m_animationHook.name = "AniHook";
        m_unitRoot.AddComponent<Animation>();
        // Root animations play only when requested through PlayRootAnimation, FadeOutUnit or the
        // hurt reaction.
        m_unitRoot.animation.playAutomatically = false;
        // Load animations
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/ambush") as AnimationClip, "ambush");
        // Each clip is registered under the name later passed to PlayRootAnimation or Play; a name
        // that was never added here cannot be played.
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/hurt") as AnimationClip, "hurt");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/fadeOut") as AnimationClip, "fadeOut");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/jump") as AnimationClip, "jump");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/jumpHook") as AnimationClip, "jumpHook");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/exitJump") as AnimationClip, "exitJump");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/sealJumpy") as AnimationClip, "sealJumpy");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/toss") as AnimationClip, "toss");
        m_unitRoot.animation.AddClip(Resources.Load(ResourcePath.AnimationPath + "Arena/bigJump") as AnimationClip, "bigJump");
        // parentize sprites
        m_bodySpriteAnimator.transform.parent = m_unitRoot.transform;
        // The body sits 30 units above the root and slightly in front; the shadow stays at the
        // root, behind it.
        m_bodySpriteAnimator.transform.localPosition = new Vector3(0.0f, 30.0f, -0.01f);
        shadowSprite.transform.parent = m_unitRoot.transform;
        shadowSprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.2f);
        // emotion sprite
        GameObject emotionSprite = null;
        if (useEmo) {
            // The prefab is loaded once to check that it exists, then loaded again for
            // instantiation; characters without one simply run without an emotion layer.
            Object resLoadedWithEmotionSprite = Resources.Load(ResourcePath.CharacterEmoAniSpritePath + characterID);
            if (resLoadedWithEmotionSprite != null) {
                emotionSprite = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.CharacterEmoAniSpritePath + characterID));
                emotionSprite.name = "emo";
                m_emotionSpriteAnimator = emotionSprite.GetComponent<tk2dSpriteAnimator>();
                m_emotionSpriteAnimator.transform.parent = m_bodySpriteAnimator.transform;
                m_emotionSpriteAnimator.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
            }
        }
        // All three overlay objects are children of the body sprite so they follow it; heights are
        // offset from m_unitHeight (+2 bar, -2 cast bar, +17 bubble).
        m_healthBar.transform.parent = m_bodySpriteAnimator.transform;
        m_healthBar.transform.localPosition = new Vector3(0.0f, m_unitHeight + 2.0f, 0.01f);
        m_healthBar.SetHp(m_currentHP, m_maxHP);
        m_healthBar.SetFrameColor(Color.black);
        m_castBar.transform.parent = m_bodySpriteAnimator.transform;
        m_castBar.transform.localPosition = new Vector3(0.0f, m_unitHeight - 2.0f, 0.01f);
        m_castBar.SetBarColor(ColorDef.Azure);
        m_castBar.Hide();
        m_lineBubble.transform.parent = m_bodySpriteAnimator.transform;
        m_lineBubble.SetDefaultLocalPos(new Vector3(0.0f, m_unitHeight + 17.0f, -0.2f));
        // Only ally bubbles are clamped to the arena's horizontal bound on both sides.
        if (teamType == Arena.TeamType.Ally) {
            m_lineBubble.SetFixedBound(-m_arenaRef.HorizontalBound(), m_arenaRef.HorizontalBound());
        }
        if (m_teamType == Arena.TeamType.Enemy) {
            m_healthBar.SetFrameColor(new Color(0.7f, 0.2f, 0.0f));
        } else {
            m_healthBar.SetFrameColor(new Color(0.0f, 0.2f, 0.7f));
        }
        // Position is stored as arena-local coordinates through Point2To3, and the same point
        // becomes the form-up point.
        m_unitRoot.transform.parent = m_arenaRef.transform;
        m_unitRoot.transform.localPosition = arena.Point2To3(position);
        m_formUpPoint = position;
        // Summoned units get a fixed gray, translucent tint instead of the supplied presentation
        // color.
        if (m_isSummoned) {
            m_bodySpriteAnimator.Sprite.color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
            if (m_emotionSpriteAnimator != null) {
                m_emotionSpriteAnimator.Sprite.color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
            }
        } else {
            if (m_bodySpriteAnimator != null) {
                m_bodySpriteAnimator.Sprite.color = presentColor;
            }
            if (m_emotionSpriteAnimator != null) {
                m_emotionSpriteAnimator.Sprite.color = presentColor;
            }
        }
        // Fade helper
        tk2dAniFadeHelper fadeHelper = m_unitRoot.AddComponent<tk2dAniFadeHelper>();
        // The fade helper drives the body fader and, when one exists, the emotion fader together.
        if (emotionSprite != null) {
            fadeHelper.m_spriteFaders = new tk2dSpriteFader[] { bodySprite.GetComponent<tk2dSpriteFader>(), emotionSprite.GetComponent<tk2dSpriteFader>() };
        } else {
            fadeHelper.m_spriteFaders = new tk2dSpriteFader[] { bodySprite.GetComponent<tk2dSpriteFader>() };
        }

        // Frame count of AtkA divided by 60 gives the lock in seconds; for example a 40-frame clip
        // gives about 0.67 seconds.
        m_swipeLockDelay = UnitAnimationClipLength(UnitDefine.UnitAnimationType.AtkA) / 60.0f;

        // Forced play of the idle clip so a new unit starts in its standing pose.
        PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkStd, true);

        // Setup default AI
        List<Behavior> skillBehaviors = new List<Behavior>();
        // Only Auto-tactic units get auto-cast behaviors, one per attached skill in m_skills
        // order; other units get an empty list, so their skills fire only from manual commands or
        // scripts.
        if (tacticType == UnitDefine.UnitTacticType.Auto) {
            if (m_skills.Count >= 1) {
                skillBehaviors.Add(AutoCastingBehaviorBuilder.GetAutoCastingSkillBehavior(m_skills[0].SkillUse(), m_skills[0]));
            }
            if (m_skills.Count >= 2) {
                skillBehaviors.Add(AutoCastingBehaviorBuilder.GetAutoCastingSkillBehavior(m_skills[1].SkillUse(), m_skills[1]));
            }
            if (m_skills.Count >= 3) {
                skillBehaviors.Add(AutoCastingBehaviorBuilder.GetAutoCastingSkillBehavior(m_skills[2].SkillUse(), m_skills[2]));
            }
            if (m_skills.Count >= 4) {
                skillBehaviors.Add(AutoCastingBehaviorBuilder.GetAutoCastingSkillBehavior(m_skills[3].SkillUse(), m_skills[3]));
            }
            // The combat item behavior is added only for ally units with the Support role.
            if (m_combatItems.Count >= 1 && teamType == Arena.TeamType.Ally && m_role == UnitDefine.Role.Support) {
                skillBehaviors.Add(AutoCastingBehaviorBuilder.GetAutoCastingCombatItemBehavior(m_combatItems[0]));
            }
        }
        // The default AI type comes from unit data, wrapped around whichever skill behaviors were
        // built above.
        m_defaultAi = UnitDefaultAIBuilder.GetUnitDefaultAI(unitData.m_defaultAIType, skillBehaviors);

        // create selector object
        m_selectorObject = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.ParticlePath + "Selector"));
        // The selector ring starts hidden under the root until ShowSelector is called.
        m_selectorObject.transform.parent = m_unitRoot.transform;
        m_selectorObject.transform.localPosition = new Vector3(0, 0, 0.1f);
        m_selectorObject.SetActive(false);

        // Summoned unit
        if (m_isSummoned) {
            // Summoning shows a particle and sound, then stuns the unit for one second; AddEffect
            // drops the stun if the unit resists crowd control.
            ParticleKeeper.ShowParticle("Summoned", SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));
            SoundSpecific sfxSet = Hermes.GetSoundSpecific();
            Ekho.PlaySound(sfxSet.m_summonedSE);
            AddEffect(new Effect_Stun(this, this, 1.0f));
        }
    }

    /// <summary>
    /// Clean all components manually to free refs for unloading.
    /// </summary>
    public void CleanUp()
    {
        // References to UI, arena, target and AI are cleared before the root is destroyed;
        // destroying the root also destroys every child object made in the constructor.
        m_targetUnit = null;
        m_hasAssignedAttackTarget = false;
        m_ai = null;
        m_healthBar = null;
        m_uiArenaTeamUnit = null;
        m_arenaRef = null;
        m_uiActionButtonSet = null;
        m_uiUnitSkillButtons = null;
        m_effects.Clear();
        m_skills.Clear();
        m_combatItems.Clear();
        GameObject.Destroy(m_unitRoot);
    }

    /// <summary>
    /// Run
    /// </summary>
    public void Run(float deltaTime)
    {
        // Dead units skip all simulation; only the line bubble keeps following the position below.
        if (m_currentHP > 0) {
            // The AI and both attack timers pause while stunned or when no behavior is set, while
            // skills and effects keep running.
            if (m_ai != null && !m_stunned) {
                m_ai.tick(this, deltaTime);
                CoolDownAtk(deltaTime);
                CoolDownSwipe(deltaTime);
            }
            // Skills receive the current MP and SP each frame.
            foreach (Skill s in m_skills) {
                s.Run(deltaTime, m_currentMP, m_currentSP);
            }
            if (m_teamType == Arena.TeamType.Ally) {
                foreach (CombatItem i in m_combatItems) {
                    i.Run(deltaTime, m_combatItemCount);
                }
            }
            // Cleared and then set again if any active effect reports crowd control, so the flag
            // reflects only effects still present this frame.
            m_crowdControlled = false;
            foreach (Effect e in m_effects) {
                // An effect that reports true from Run has expired and is queued, next to anything
                // already queued by cleanse, dispel or BreakCCEffects.
                if (e.Run(deltaTime)) {
                    m_scheduledWearOffEffectThisFrame.Add(e);
                }
                if (!m_crowdControlled && e.IsCCEffect()) {
                    m_crowdControlled = true;
                }
            }
            // Queued effects end and leave m_effects only after the loop above, because changing
            // the list during foreach would throw.
            foreach (Effect e in m_scheduledWearOffEffectThisFrame) {
                e.OnEnd();
                m_effects.Remove(e);
            }
            m_scheduledWearOffEffectThisFrame.Clear();
            // The cast bar advances every frame while alive, even when stunned.
            m_castBar.Run(deltaTime);
            // Stamina and mana regenerate only for the ally team.
            if (m_teamType == Arena.TeamType.Ally) {
                DoRecoverSP(deltaTime);
                DoRecoverMP(deltaTime);
            }
        }
        if (m_lineBubble != null) {
            m_lineBubble.UpdateFixPosition(CurrentPosition().x);
        }
    }

    /// <summary>
    /// Moves the root sideways in arena-local units without any bounds check; PushShiftTargetEnemy
    /// and ForwardShift check legality before calling it.
    /// </summary>
    public void ShiftOffset(float distance)
    {
        m_unitRoot.transform.localPosition += new Vector3(distance, 0.0f, 0.0f);
    }

    public void SetSkillCastEnable(bool enable)
    {
        m_enableSkillCast = enable;
    }

    // Formation

    public void FormUp()
    {
        // Switching to the default AI first also ends any cast in progress before the form-up
        // sequence replaces it.
        SwitchToDefaultAI();

        // Destination is the spawn point stored at construction.
        m_targetPoint = m_formUpPoint;
        m_hasATargetPoint = true;

        // The unit walks to m_targetPoint under this sequence; MoveToTargetPoint clears the target
        // flag on arrival.
        m_ai = GeneralUnitBehaviorBuilder.FormUpSequence();
    }

    /// <summary>
    /// Polled after FormUp: returns true once the target point has been reached and then clears the
    /// AI, so the unit stands still until another behavior is set.
    /// </summary>
    public bool ReadyToMarch()
    {
        if (!m_hasATargetPoint) {
            m_ai = null;
            return true;
        }
        return false;
    }

    // Hide on duel field.

    public void Assemble(Vector2 position)
    {
        // Ends any cast, hides the selector and walks the unit to the given point under the
        // assemble sequence.
        SwitchToDefaultAI();
        HideSelector();

        m_targetPoint = position;
        m_hasATargetPoint = true;

        m_ai = GeneralUnitBehaviorBuilder.AssembleSequence();
    }

    /// <summary>
    /// Same polling contract as ReadyToMarch, for the assemble sequence.
    /// </summary>
    public bool AssembleDone()
    {
        if (!m_hasATargetPoint) {
            m_ai = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Plays the jump-up sprite clip and the root exit jump while iTween slides the root 400 world
    /// units to the right, linearly over 1.8 seconds.
    /// </summary>
    public void Exit()
    {
        Vector3 exitPosition = new Vector3(400.0f, 0.0f, 0.0f);
        Vector3 moveToPoint = m_unitRoot.transform.position + exitPosition;

        PlayUnitAnimation(UnitDefine.UnitAnimationType.JumpUp, true);
        PlayRootAnimation("exitJump");
        iTween.MoveTo(m_unitRoot, iTween.Hash("position", moveToPoint, "time", 1.8f, "easetype", iTween.EaseType.linear));
    }

    public void ShowHealthBar()
    {
        m_healthBar.Show();
    }

    public void HideHealthBar()
    {
        m_healthBar.Hide();
    }

    /// <summary>
    /// Value computed during the last Run, not a live scan of the effects.
    /// </summary>
    public bool CrowdControlled()
    {
        return m_crowdControlled;
    }

    public bool IsCasting()
    {
        return m_isCasting;
    }

    /// <summary>
    /// Check if this unit has some effect.
    /// It's for some skill logic use.
    /// Such as Alvin's confess need target has death touch.
    /// </summary>
    public bool HasEffect(string effectID)
    {
        // Linear scan by effect ID; true if any instance of that ID is active, including ones
        // already queued to wear off this frame.
        foreach (Effect e in m_effects) {
            if (e.ID() == effectID) {
                return true;
            }
        }
        return false;
    }
}
