/*
 * Covers a unit's resources, manual actions and damage handling. Timed stamina and mana
 * regeneration run from Run, and UI setters wire HUD widgets to the unit and its skills. Manual
 * skill casts and combat item use check gates and spend resources, then swap the behavior in m_ai.
 * Attack timers turn a swing into delayed damage and a pending aggro switch. The three damage
 * entry points share one pipeline of invulnerability check, amount, display, HP update, death,
 * aggro roll and crowd-control break. Die is the single place where a unit leaves play.
 */
using UnityEngine;
/// <summary>
/// Partial class of unit.
/// 
/// In this file, implemantation is unit's ability.
/// </summary>
public partial class Unit
{
    /// <summary>
    /// Adds m_SPRecoverAmount once per m_SPRecoverCycleTime seconds, clamped at max; for example
    /// with a 1.0 s cycle and 0.3 s frames the fourth frame reaches 1.2 s, adds one tick and keeps
    /// 0.2 s.
    /// </summary>
    private void DoRecoverSP(float deltaTime)
    {
        if (m_currentSP < m_maxSP) {
            m_accSPRecoverTime += deltaTime;
            // At most one tick is granted per call, even if deltaTime spans several cycles.
            if (m_accSPRecoverTime >= m_SPRecoverCycleTime) {
                // Subtracting rather than zeroing keeps the leftover time, so ticks stay on their
                // cycle across uneven frames.
                m_accSPRecoverTime -= m_SPRecoverCycleTime;
                m_currentSP += m_SPRecoverAmount;
                if (m_currentSP > m_maxSP) {
                    m_currentSP = m_maxSP;
                }
                if (m_uiArenaTeamUnit != null) {
                    m_uiArenaTeamUnit.SetSP(m_currentSP, m_maxSP);
                }
            }
        } else {
            // A full pool banks no time, so the first tick after spending waits a whole cycle.
            m_accSPRecoverTime = 0.0f;
        }
    }

    /// <summary>
    /// Restores a share of max MP once per mana cycle, clamped at max, using the same carry-over
    /// and reset rules as stamina.
    /// </summary>
    private void DoRecoverMP(float deltaTime)
    {
        if (m_currentMP < m_maxMP) {
            m_accMPRecoverTime += deltaTime;
            if (m_accMPRecoverTime >= m_MPRecoverCycleTime) {
                m_accMPRecoverTime -= m_MPRecoverCycleTime;
                // The tick is truncated to an int; for example 30 max MP at a 0.05 rate gives 1.5,
                // so 1 MP is added, and a product below 1 adds nothing.
                float mpRestoreTick = m_maxMP * m_mpRecoverRate;
                m_currentMP += (int)mpRestoreTick;
                if (m_currentMP > m_maxMP) {
                    m_currentMP = m_maxMP;
                }
                if (m_uiArenaTeamUnit != null) {
                    m_uiArenaTeamUnit.SetMP(m_currentMP, m_maxMP);
                }
            }
        } else {
            m_accMPRecoverTime = 0.0f;
        }
    }

    /// <summary>
    /// Assign models for setup.
    /// </summary>
    public void SetUIArenaTeamUnit(UIArenaTeamUnit uiArenaTeamUnit)
    {
        // The widget is set up with this unit before being stored, so it is ready before any
        // SetHP, SetMP or SetSP call reaches it.
        uiArenaTeamUnit.Setup(m_characterID, this, m_tacticType);
        m_uiArenaTeamUnit = uiArenaTeamUnit;
    }

    public void SetUIActionButtonSet(UIActionButtonSet uiActionButtonSet)
    {
        m_uiActionButtonSet = uiActionButtonSet;
    }

    public void SetUIUnitSkillButtons(UIUnitActionButtons uiUnitSkillButtons)
    {
        m_uiUnitSkillButtons = uiUnitSkillButtons;

        // Skill i is bound to button i, so the button array must have at least as many entries as
        // attached skills.
        for (int i = 0; i < m_skills.Count; i++) {
            m_skills[i].SetUISkillButton(m_uiUnitSkillButtons.m_skillButtons[i]);
        }
    }

    public void SetUICombatItemButton(UICombatItemButton uiCombatButton)
    {
        // Only the first combat item gets a button.
        if (m_combatItems.Count >= 1) {
            m_combatItems[0].SetUICombatItemButton(uiCombatButton);
        }
    }

    public void ShowSkillButton()
    {
        if (m_uiActionButtonSet != null) {
            // The generic action buttons are hidden before this unit's skill buttons are shown.
            m_uiActionButtonSet.HideAll();
        }
        if (m_uiUnitSkillButtons != null) {
            m_uiUnitSkillButtons.Show();
        }
    }

    public void HideSkillButton()
    {
        if (m_uiUnitSkillButtons != null) {
            m_uiUnitSkillButtons.Hide();
        }
    }

    /// <summary>
    /// Manual cast: allowed only when casting is enabled, the unit is not stunned and the default
    /// AI is running. The one skill ID compared below also passes while stunned or under another
    /// behavior. Then the arena environment, MP and SP must meet the cost and a behavior must
    /// exist. Only after all checks pass are resources spent and the behavior installed; any
    /// failure returns false without spending.
    /// </summary>
    public bool CastSkill(string skillID, int level, int spendMana, int spendStam)
    {
        // Cast a skill manually if default ai.
        if ((m_enableSkillCast && !m_stunned && m_ai == m_defaultAi) || (skillID == "00900202" && m_enableSkillCast)) {
            if (SkillBehaviorBuilder.EnvironmentMeetCastingRequire(skillID, m_arenaRef, (int)m_teamType)) {
                if (m_currentMP >= spendMana && m_currentSP >= spendStam) {
                    Behavior skillBehavior = SkillBehaviorBuilder.GetSkillBehavior(skillID, level);
                    if (skillBehavior != null) {
                        // Exception because of Alvin's Self Ignition.
                        if (skillID == "00900202") {
                            // For this skill ID only, every debuff is queued for removal before
                            // the skill behavior starts.
                            CleanseAllDebuffEffect();
                        }
                        // Replacing m_ai means the default AI stops until the skill behavior hands
                        // control back; attack timers also stop counting meanwhile.
                        m_ai = skillBehavior;
                        // Clearing the target point keeps the unit from continuing a walk once the
                        // skill ends.
                        UnSetTargetPoint();
                        // Spend resources.
                        m_currentMP -= spendMana;
                        m_currentSP -= spendStam;
                        if (m_uiArenaTeamUnit != null) {
                            m_uiArenaTeamUnit.SetMP(m_currentMP, m_maxMP);
                            m_uiArenaTeamUnit.SetSP(m_currentSP, m_maxSP);
                        }
                        // Zeroing the swipe timers drops a pending basic-attack hit, so a swing
                        // started before the cast never lands.
                        ResetSwipeCoolDown();
                        return true;
                    } else {
                        Debug.LogWarning("[Warnning]: The skill behavior is null.");
                        return false;
                    }
                }

                // Not enough MP or SP: nothing is spent.
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Uses the item only when MP or HP is below max or a debuff is active, and only if the arena
    /// allows the use. The total restore is shared between HP and MP by how much of each is
    /// missing. Debuffs are cleansed as well.
    /// </summary>
    public bool UseCombatItem(string combatItemID, int level)
    {
        if (m_currentMP < m_maxMP || m_currentHP < m_maxHP || HasADebuffEffect()) {
            // Default combat item fixing.
            if (m_arenaRef.UseCombatItem()) {
                // Total restore fraction for the item level; level 1 reads the first entry, so
                // level must be at least 1.
                float accu = GameDef.CombatItemRestoreTotalPercent[level - 1];
                //Calculate the distributes:
                //Equations    1-health = x            and       1-Mana = y
                // x/(x+y) * accu * maxHealth , y/(x+y)* accu * maxMana
                float decHealth = 1.0f - HealthRate();
                float decMana = 1.0f - ManaRate();
                float decTotal = decHealth + decMana;
                // Worked example: HP 40/100 (0.6 missing), MP 15/20 (0.25 missing), total restore
                // 0.5; health gets 0.5*0.6/0.85 ≈ 0.353 and mana 0.5*0.25/0.85 ≈ 0.147 of their
                // maxima.
                float healthRestorePercent = decTotal > 0.0f ? (accu * decHealth) / decTotal : 0.0f;
                float manaRestorePercent = decTotal > 0.0f ? (accu * decMana) / decTotal : 0.0f;

                // Continuing the example: 0.353*100 adds 35 HP and 0.147*20 = 2.94 adds 2 MP after
                // truncation. With full HP and MP but a debuff, the total is zero and nothing is
                // restored, but the cleanse still runs.
                m_currentHP += (int)(healthRestorePercent * m_maxHP);
                m_currentMP += (int)(manaRestorePercent * m_maxMP);
                if (m_currentHP > m_maxHP) {
                    m_currentHP = m_maxHP;
                }
                if (m_currentMP > m_maxMP) {
                    m_currentMP = m_maxMP;
                }
                m_uiArenaTeamUnit.SetHP(m_currentHP, m_maxHP);
                m_uiArenaTeamUnit.SetMP(m_currentMP, m_maxMP);
                m_healthBar.SetHp(m_currentHP, m_maxHP);
                // The cleanse runs whether or not anything was restored.
                CleanseAllDebuffEffect();
                PlayParticle(combatItemID, false);
                Ekho.PlaySound("SE_Heal");
                return true;
            }
            return false;
        }
        return false;
    }

    public bool HasADebuffEffect()
    {
        foreach (Effect e in m_effects) {
            if (e.IsDebuff()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only stores the count; each ally combat item receives it on the next Run.
    /// </summary>
    public void UpdateCombatItemCount(int count)
    {
        m_combatItemCount = count;
    }

    /// <summary>
    /// Skill API for script.
    /// </summary>
    public void CastSkill(int index)
    {
        // Script API: an index past the attached skills is ignored, and the skill casts without
        // the gates of the string overload.
        if (index < m_skills.Count) {
            m_skills[index].Cast();
        }
    }

    public void UseCombatItem(int index)
    {
        // Same index rule for combat items; enemy units have none, so any index is ignored for
        // them.
        if (index < m_combatItems.Count) {
            m_combatItems[index].Cast();
        }
    }

    /// <summary>
    /// Tools to reset cool down
    /// </summary>
    private void ResetAtkCoolDown()
    {
        // Clears the attack cooldown along with the swipe timers, so the next attack can start at
        // once and any pending hit is dropped.
        m_atkCoolDown = 0.0f;
        m_swipeLockCoolDown = 0.0f;
        m_swipeHitCoolDown = 0.0f;
    }

    private void ResetSwipeCoolDown()
    {
        // Leaves the attack cooldown running and clears only the swing lock and pending hit.
        m_swipeLockCoolDown = 0.0f;
        m_swipeHitCoolDown = 0.0f;
    }

    /// <summary>
    /// Some query api
    /// </summary>
    public UnitData UnitData()
    {
        return m_unitDataCache;
    }

    public UnitLevelData UnitLevelData()
    {
        return m_unitLevelDataCache;
    }

    public string CharacterID()
    {
        return m_characterID;
    }

    public int Level()
    {
        return m_unitLevelDataCache.m_level;
    }

    public Arena.TeamType TeamType()
    {
        return m_teamType;
    }

    public UnitDefine.UnitTacticType TacticType()
    {
        return m_tacticType;
    }

    public void PauseSpriteAnimation()
    {
        m_bodySpriteAnimator.Pause();
    }

    public void ResumeSpriteAnimation()
    {
        m_bodySpriteAnimator.Resume();
    }

    /// <summary>
    /// The cooldown runs only under the default AI, so time spent in a skill or scripted behavior
    /// does not count toward the next attack.
    /// </summary>
    private void CoolDownAtk(float deltaTime)
    {
        if (m_ai == m_defaultAi) {
            if (m_atkCoolDown > 0.0f) {
                m_atkCoolDown -= deltaTime;
            }
        }
    }

    /// <summary>
    /// Second half of a basic attack: SwipeWeapon starts m_swipeHitCoolDown, and this applies the
    /// damage on the frame the timer crosses zero.
    /// </summary>
    private void CoolDownSwipe(float deltaTime)
    {
        if (m_ai == m_defaultAi) {
            // Last hit.
            if (m_swipeHitCoolDown > 0.0f) {
                m_swipeHitCoolDown -= deltaTime;
                // The hit fires once, on the transition to zero or below, and only if a target is
                // still set.
                if (m_swipeHitCoolDown <= 0.0f && m_targetUnit != null) {
                    // A ranged unit's close swing (AtkE) fires no projectile; otherwise a
                    // projectile is fired for show, and the damage on the next line lands at once
                    // regardless of its flight.
                    if (m_bodySpriteAnimator.IsPlaying(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkE])) {
                        // Script performance hook.
                    } else if (m_projectileName != string.Empty) {
                        FireProjectileToTarget(m_projectileName, m_effectProjectile);
                    }
                    // Base damage is the unit's Atk; the weapon-type index picks the hit particle
                    // and sound for this swing.
                    if (m_targetUnit.TakeDamage(Atk(), m_hitNumColor, false, m_hitParticleName[m_swipeWeaponType], m_hitSoundName[m_swipeWeaponType], UnitAggroRate(), this) > 0) {
                        // Admin the hit.
                    }
                    // A pending aggro switch takes effect only after the hit lands, so the current
                    // swing still finishes on the old target.
                    if (m_tempSwitchAggroUnit != null) {
                        m_targetUnit = m_tempSwitchAggroUnit;
                        m_tempSwitchAggroUnit = null;
                    }
                }
            }
            // Attack rate.
            if (m_swipeLockCoolDown > 0.0f) {
                // Lock timer counts down separately; IsSwipingWeapon reports true while it is
                // positive.
                m_swipeLockCoolDown -= deltaTime;
            }
        }
    }

    /// <summary>
    /// Flat life gain with no particle, applied to the attacker each time it deals a damaging hit.
    /// </summary>
    private void StealLife()
    {
        if (m_lifeSteal > 0) {
            TakeHeal(m_lifeSteal, false, string.Empty);
        }
    }

    private void StealMana()
    {
        if (m_manaSteal > 0) {
            TakeMP(m_manaSteal, false, string.Empty);
        }
    }

    /// <summary>
    /// Skill damage entry point: a unit with feedback set reflects the full amount onto the
    /// attacker and takes nothing itself, returning 0.
    /// </summary>
    public int TakeSkillDamage(
        int dmg,
        Color color,
        bool doubleScale,
        string hitParticle,
        string hitSound,
        float aggroRate,
        Unit attacker)
    {
        if (m_feedback) {
            // Reflection goes through TakeDamage, not TakeSkillDamage, so two feedback units
            // cannot bounce damage back and forth. The attacker's defense applies, and this unit
            // counts as the attacker, so its life and mana steal trigger.
            attacker.TakeDamage(dmg, color, doubleScale, hitParticle, hitSound, aggroRate, this);
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.feedbackHittedSound);
            return 0;
        } else {
            return TakeDamage(dmg, color, doubleScale, hitParticle, hitSound, aggroRate, attacker);
        }
    }

    /// <summary>
    /// Damage equal to a fraction of max HP, ignoring defense; unlike TakeDamage it grants the
    /// attacker no life or mana steal.
    /// </summary>
    public int TakePercentageOfMaxHealthDamage(float percent, Color color, bool doubleScale,
    string hitParticle, string hitSound, float aggroRate, Unit attacker)
    {
        // An invulnerable unit shows a 0 and the hit particle but loses nothing, and the return
        // value is 0.
        if (m_invulnerable) {
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.invulnerableHittedSound);
            HitNumKeeper.ShowHitNum("0", Color.white, SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0),
            true);
            ParticleKeeper.ShowParticle(hitParticle,
                SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));
            return 0;
        }

        // Floored: 0.15 of 105 max HP gives 15.
        int receivedHP = Mathf.FloorToInt(MaxHP() * percent);

        // Ally damage is recorded before the minimum-1 rule below, so the statistic can hold 0
        // while 1 is shown and applied.
        if (attacker != null && attacker.TeamType() == Arena.TeamType.Ally) {
            BattleStatistic.AccumuDamage(attacker.CharacterID(), receivedHP);
        }

        // Every hit that reaches this point deals at least 1.
        if (receivedHP <= 0) {
            receivedHP = 1;
        }
        HitNumKeeper.ShowHitNum(receivedHP.ToString(), color, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);

        ParticleKeeper.ShowParticle(hitParticle,
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));

        // The root hurt animation starts only if no root animation is already playing, so it never
        // cuts into a jump or toss.
        if (!m_unitRoot.animation.isPlaying) {
            m_unitRoot.animation.Play("hurt");
        }
        // Play animation.
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.PlayHurt();
        }

        // Lethal or exact damage goes to Die, which sets HP to 0. A unit already at 0 is not
        // killed again, so the death delegate fires only once.
        if (m_currentHP - receivedHP > 0) {
            m_currentHP = m_currentHP - receivedHP;
        } else {
            if (m_currentHP != 0) {
                Die();
            }
        }
        m_healthBar.SetHp(m_currentHP, m_maxHP);
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetHP(m_currentHP, m_maxHP);
        }

        Ekho.PlaySound(hitSound);

        // Only non-ally units roll to change target when hit.
        if (m_teamType != Arena.TeamType.Ally) {
            DecideSwitchAggro(aggroRate, attacker);
        }

        // Any damaging hit ends fear and seal effects at the next Run; stun is not broken this
        // way.
        if (m_crowdControlled) {
            BreakCCEffects();
        }

        return receivedHP;
    }

    /// <summary>
    /// Ends the unit's part in combat. HP drops to 0 first so Run and the damage methods treat it
    /// as dead. Any cast is interrupted, the AI is cleared and the out animation plays. The UI is
    /// updated and optional death particle and sound play; the arena's dead delegate is called last
    /// with the team index and this unit.
    /// </summary>
    private void Die()
    {
        m_currentHP = 0;
        TakeInterruptCasting();
        // Null AI stops behavior ticking even if something calls Run before removal.
        m_ai = null;
        PlayUnitAnimation(UnitDefine.UnitAnimationType.Out, true);
        if (m_uiUnitSkillButtons != null) {
            m_uiUnitSkillButtons.Hide();
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetDead();
        }
        if (!string.IsNullOrEmpty(m_unitDataCache.m_deathParticleEffect)) {
            PlayParticle(m_unitDataCache.m_deathParticleEffect, false);
        }
        if (!string.IsNullOrEmpty(m_unitDataCache.m_deathSoundEffect)) {
            Ekho.PlaySound(m_unitDataCache.m_deathSoundEffect);
        }
        m_unitDeadDelegate((int)m_teamType, this);
    }

    /// <summary>
    /// Damage equal to a fraction of current HP, ignoring defense; the attacker steals before
    /// invulnerability is checked, so steal applies even when this unit takes nothing.
    /// </summary>
    public int TakePercentageOfCurrentHealthDamage(float percent, Color color, bool doubleScale,
    string hitParticle, string hitSound, float aggroRate, Unit attacker)
    {
        if (attacker != null) {
            //life & mana steal.
            attacker.StealLife();
            attacker.StealMana();
        }

        if (m_invulnerable) {
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.invulnerableHittedSound);
            HitNumKeeper.ShowHitNum("0", Color.white, SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0),
            true);
            ParticleKeeper.ShowParticle(hitParticle,
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));
            return 0;
        }

        // Floored fraction of current HP, so it shrinks as HP drops: 0.5 of 7 HP gives 3. The
        // minimum-1 rule below keeps it from reaching 0.
        int receivedHP = Mathf.FloorToInt(m_currentHP * percent);

        if (attacker != null && attacker.TeamType() == Arena.TeamType.Ally) {
            BattleStatistic.AccumuDamage(attacker.CharacterID(), receivedHP);
        }

        if (receivedHP <= 0) {
            receivedHP = 1;
        }
        HitNumKeeper.ShowHitNum(receivedHP.ToString(), color, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);

        ParticleKeeper.ShowParticle(hitParticle,
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));

        if (!m_unitRoot.animation.isPlaying) {
            m_unitRoot.animation.Play("hurt");
        }
        // Play animation.
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.PlayHurt();
        }

        if (m_currentHP - receivedHP > 0) {
            m_currentHP = m_currentHP - receivedHP;
        } else {
            if (m_currentHP != 0) {
                Die();
            }
        }
        m_healthBar.SetHp(m_currentHP, m_maxHP);
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetHP(m_currentHP, m_maxHP);
        }
        Ekho.PlaySound(hitSound);

        if (m_teamType != Arena.TeamType.Ally) {
            DecideSwitchAggro(aggroRate, attacker);
        }

        if (m_crowdControlled) {
            BreakCCEffects();
        }

        return receivedHP;
    }

    /// <summary>
    /// Main physical damage path used by basic attacks and feedback. Defense reduces the raw
    /// amount. Steps run in this order: attacker steal, invulnerability, damage stats, minimum of
    /// 1, hit number, particle, hurt animation, HP and death, health bars, sound, aggro roll for
    /// non-ally units and breaking fear and seal. Returns the damage dealt, or 0 when invulnerable.
    /// </summary>
    public int TakeDamage(
      int dmg,
      Color color,
      bool doubleScale,
      string hitParticle,
      string hitSound,
      float aggroRate,
      Unit attacker)
    {
        // Steal happens first and even if the hit is absorbed by invulnerability below.
        if (attacker != null) {
            //life & mana steal.
            attacker.StealLife();
            attacker.StealMana();
        }

        if (m_invulnerable) {
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.invulnerableHittedSound);
            HitNumKeeper.ShowHitNum("0", Color.white, SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0),
            true);
            ParticleKeeper.ShowParticle(hitParticle,
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));
            return 0;
        }

        // Defense reduction comes from UnitDefine using the current modified defense; a result of
        // 0 or below still deals 1 after the rule below.
        int receivedHP = UnitDefine.ReceiveDamage(Def(), dmg);

        if (attacker != null && attacker.TeamType() == Arena.TeamType.Ally) {
            BattleStatistic.AccumuDamage(attacker.CharacterID(), receivedHP);
        }

        if (receivedHP <= 0) {
            receivedHP = 1;
        }
        HitNumKeeper.ShowHitNum(receivedHP.ToString(), color, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);

        ParticleKeeper.ShowParticle(hitParticle,
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));

        if (!m_unitRoot.animation.isPlaying) {
            m_unitRoot.animation.Play("hurt");
        }
        // Play animation.
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.PlayHurt();
        }

        if (m_currentHP - receivedHP > 0) {
            m_currentHP = m_currentHP - receivedHP;
        } else {
            if (m_currentHP != 0) {
                Die();
            }
        }
        m_healthBar.SetHp(m_currentHP, m_maxHP);
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetHP(m_currentHP, m_maxHP);
        }
        Ekho.PlaySound(hitSound);

        if (m_teamType != Arena.TeamType.Ally) {
            DecideSwitchAggro(aggroRate, attacker);
        }

        if (m_crowdControlled) {
            BreakCCEffects();
        }

        return receivedHP;
    }

    /// <summary>
    /// Instantly kills a living summoned unit, showing a fixed hit number; unsummoned or dead units
    /// are ignored, and no damage pipeline, invulnerability or feedback check runs.
    /// </summary>
    public void TakeExorcism()
    {
        if (m_isSummoned && m_currentHP != 0) {
            SoundSpecific sfxSet = Hermes.GetSoundSpecific();
            Ekho.PlaySound(sfxSet.m_exoSE);
            ParticleKeeper.ShowParticle("Exorcism",
            SpriteWorldPosition() + new Vector3(0, m_projectileHitHeightFix, -1f));
            HitNumKeeper.ShowHitNum("9999", Color.white, SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0),
            true);

            Die();
        }
    }

    /// <summary>
    /// Returns true only when a cast was in progress and actually stopped; units immune to
    /// interrupt show an immune marker and keep casting.
    /// </summary>
    public bool TakeInterruptCasting()
    {
        if (m_isCasting) {
            // An interrupt ends the cast bar and puts the default AI back in place of the skill
            // behavior.
            if (!IsImmuneToInterrupt()) {
                MarkEndCasting();
                SwitchToDefaultAI();
                PlayParticle("InterruptSkill", false);
                SoundSpecific sfxSet = Hermes.GetSoundSpecific();
                Ekho.PlaySound(sfxSet.m_interruptSE);
                return true;
            } else {
                EffectSpecific sfxSet = Hermes.GetEffectSpecific();
                Ekho.PlaySound(sfxSet.invulnerableHittedSound);
                HitNumKeeper.ShowImmune(SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0));
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Only stores the attacker as a pending switch, applied after this unit's next landed hit; a
    /// later successful roll replaces an earlier pending one.
    /// </summary>
    private void DecideSwitchAggro(float aggroRate, Unit attacker)
    {
        // Only monster can be taunted, and switched their targets.
        // Ally can not be taunted...
        if (!m_taunted && Random.Range(0.0f, 1.0f) < aggroRate) {
            // Taunted units never roll; for example an aggroRate of 0.25 switches on about a
            // quarter of hits.
            m_tempSwitchAggroUnit = attacker;
        }
    }

    /// <summary>
    /// Shows the requested amount, not what was actually gained once clamped to max MP.
    /// </summary>
    public void TakeMP(int restore, bool doubleScale, string particle)
    {
        HitNumKeeper.ShowHealNum(restore.ToString(), Color.cyan, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);
        // MountParticle skips the particle if one with the same name is already attached.
        MountParticle(particle, true);

        m_currentMP += restore;
        if (m_currentMP > m_maxMP) {
            m_currentMP = m_maxMP;
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetMP(m_currentMP, m_maxMP);
        }
    }

    /// <summary>
    /// Removes MP with a floor at 0; the number shown is the requested amount.
    /// </summary>
    public void BurnMP(int amount, bool doubleScale, string particle)
    {
        HitNumKeeper.ShowHitNum(amount.ToString(), Color.cyan, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);
        MountParticle(particle, false);

        m_currentMP -= amount;
        if (m_currentMP < 0) {
            m_currentMP = 0;
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetMP(m_currentMP, m_maxMP);
        }
    }

    /// <summary>
    /// Stamina counterpart of TakeMP, clamped to max SP.
    /// </summary>
    public void TakeSP(int restore, bool doubleScale, string particle)
    {
        HitNumKeeper.ShowHealNum(restore.ToString(), ColorDef.Golden, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);
        MountParticle(particle, true);

        m_currentSP += restore;
        if (m_currentSP > m_maxSP) {
            m_currentSP = m_maxSP;
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetSP(m_currentSP, m_maxSP);
        }
    }

    /// <summary>
    /// Stamina counterpart of BurnMP, floored at 0.
    /// </summary>
    public void BurnSP(int amount, bool doubleScale, string particle)
    {
        HitNumKeeper.ShowHitNum(amount.ToString(), ColorDef.Goldenrod, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);
        MountParticle(particle, false);

        m_currentSP -= amount;
        if (m_currentSP < 0) {
            m_currentSP = 0;
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetSP(m_currentSP, m_maxSP);
        }
    }

    public void FadeOutUnit()
    {
        if (m_unitRoot != null) {
            // Blend rather than Play, so a running root animation is not stopped by the fade.
            m_unitRoot.animation.Blend("fadeOut");
        }
    }

    /// <summary>
    /// For query and web.
    /// </summary>
    public int CurrentHP()
    {
        return m_currentHP;
    }

    public int MaxHP()
    {
        return m_maxHP;
    }

    public UnitDefine.Role UnitRole()
    {
        return m_role;
    }

    public UnitDefine.AttackAct UnitAttackAct()
    {
        return m_attackAct;
    }

    public GameObject UnitRoot()
    {
        return m_unitRoot;
    }

    public float ProjectileHitFix()
    {
        return m_projectileHitHeightFix;
    }

    // Facings
    public void SetUnitFacing(UnitDefine.UnitFacing unitFacing)
    {
        // Stores the facing, which also selects projectile and particle offsets, and mirrors the
        // body and emotion sprites by a negative x scale when facing left; other facing values
        // leave the sprite scale unchanged.
        m_unitFacing = unitFacing;
        if (m_unitFacing == UnitDefine.UnitFacing.Right) {
            m_bodySpriteAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
            if (m_emotionSpriteAnimator != null) {
                m_emotionSpriteAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
            }
        } else if (m_unitFacing == UnitDefine.UnitFacing.Left) {
            m_bodySpriteAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
            if (m_emotionSpriteAnimator != null) {
                m_emotionSpriteAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Toggles the aggro mark on the health bar and on the HUD widget, whichever is present.
    /// </summary>
    public void ShowAggroMark(bool show)
    {
        if (m_healthBar != null) {
            m_healthBar.SetAggroMarkVis(show);
        }
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetDisplayAggroMark(show);
        }
    }

    public void ShowSelector()
    {
        if (m_selectorObject != null) {
            m_selectorObject.SetActive(true);
        }
    }

    public void HideSelector()
    {
        if (m_selectorObject != null) {
            m_selectorObject.SetActive(false);
        }
    }

    /// <summary>
    ///  For evaluation.
    /// </summary>
    public int EnduranceScore()
    {
        // Current HP times (1 + defense): 40 HP with 3 defense scores 160. Modifier factors are
        // not included.
        return m_currentHP + m_currentHP * m_def;
    }

    public float DamageOutputScore()
    {
        // Attack divided by the base attack interval, that is damage per second of base swings: 10
        // attack every 1.25 seconds scores 8.
        return m_atk / m_aSpd;
    }

    public bool IsSummoned()
    {
        return m_isSummoned;
    }
}
