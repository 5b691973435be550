/*
 * Hooks that skills and effects use to change a unit's state. They set and clear taunt, stun,
 * invulnerability and feedback, swap the behavior and attach or detach named particles. They also
 * set stat and animation-speed multipliers and seal the unit into another sprite. Each set call is
 * paired with a matching end or restore call, and the flags set here are read by the damage,
 * targeting and update code.
 */
using UnityEngine;

/// <summary>
/// Partial class of unit
/// 
/// Implementations for Skills.
/// </summary>
public partial class Unit
{
    /// <summary>
    /// Forces the caster as the current target and as the pending switch; while taunted, the
    /// Target* methods keep it and aggro rolls are skipped.
    /// </summary>
    public void SetTaunted(Unit castUnit)
    {
        m_taunted = true;
        m_targetUnit = castUnit;
        m_tempSwitchAggroUnit = castUnit;
    }

    /// <summary>
    /// Only lifts the taunt; the taunter stays the target until something else changes it.
    /// </summary>
    public void EndTaunted()
    {
        m_taunted = false;
    }

    /// <summary>
    /// Freezes the body on an empty clip and pauses its animator. Run then skips the AI and attack
    /// timers until EndStun. An ongoing cast is interrupted unless the unit is immune to interrupt.
    /// </summary>
    public void SetStun()
    {
        if (!IsResistToCC()) {
            PlayUnitAnimation(UnitDefine.UnitAnimationType.None, true);
            m_stunned = true;
            m_bodySpriteAnimator.Pause();
            // Interrupt immunity still applies here, so a stunned immune caster keeps its cast bar
            // running.
            if (IsCasting()) {
                TakeInterruptCasting();
            }
        } else {
            // Immune to stun.
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.invulnerableHittedSound);
            HitNumKeeper.ShowImmune(SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0));
        }
    }

    /// <summary>
    /// Must pair with SetStun to unfreeze the body animator and resume AI ticking.
    /// </summary>
    public void EndStun()
    {
        m_stunned = false;
        m_bodySpriteAnimator.Resume();
    }

    /// <summary>
    /// Installs any behavior; attack timers stop counting until the default AI is restored.
    /// </summary>
    public void SwitchAI(Behavior ai)
    {
        m_ai = ai;
    }

    public void SetInvulnerable(bool invulnerable)
    {
        m_invulnerable = invulnerable;
    }

    public bool IsInvulnerable()
    {
        return m_invulnerable;
    }

    public void SetFeedback(bool feedback)
    {
        m_feedback = feedback;
    }

    public bool IsFeedback()
    {
        return m_feedback;
    }

    /// <summary>
    /// Attaches a named particle under the body sprite at most once: a child with the same name
    /// blocks a second copy. Above-head placement is 17 units higher than in PlayParticle.
    /// </summary>
    public void MountParticle(string name, bool aboveHead)
    {
        if (m_bodySpriteAnimator.transform.Find(name) == null) {
            if (!string.IsNullOrEmpty(name)) {
                GameObject particle = InstantiateParticle(name);
                if (particle != null) {
                    particle.transform.parent = m_bodySpriteAnimator.transform;
                    particle.transform.position = m_bodySpriteAnimator.transform.position
                    + new Vector3(0, 0, -0.1f) + (aboveHead ? new Vector3(0, m_unitHeight + 17f, 0) : new Vector3(0, m_projectileHitHeightFix, 0));
                    particle.name = name;
                    ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem system in systems) {
                        system.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attaches a particle at the root's origin, slightly in front; ignoreExist true allows
    /// duplicates under the same name.
    /// </summary>
    public void MountParticleOnRoot(string name, bool aboveHead, bool ignoreExist)
    {
        if (ignoreExist || m_unitRoot.transform.Find(name) == null) {
            if (!string.IsNullOrEmpty(name)) {
                GameObject particle = InstantiateParticle(name);
                if (particle != null) {
                    particle.transform.parent = m_unitRoot.transform;
                    particle.transform.localPosition = new Vector3(0, 0, -0.1f);
                    particle.name = name;
                    ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem system in systems) {
                        system.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the particle by name under the body sprite, stops emission and detaches it. It then
    /// destroys it after 0.2 seconds, so live particles fade out instead of vanishing.
    /// </summary>
    public void UnMountParticle(string name)
    {
        Transform particle = m_bodySpriteAnimator.transform.Find(name);
        if (particle != null) {
            ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems) {
                system.Stop();
            }
            particle.transform.parent = null;
            SelfDestroy selfDestroy = particle.gameObject.AddComponent<SelfDestroy>();
            selfDestroy.m_time = 0.2f;
        }
    }

    /// <summary>
    /// The factor multiplies the movement step in every walking method; 1.0 is normal speed.
    /// </summary>
    public void SetMovSpdModFactor(float modFactor)
    {
        m_movSpdModFactor = modFactor;
    }

    public float MovSpdModFactor()
    {
        return m_movSpdModFactor;
    }

    public void SetASpdModFactor(float aSpdModFactor)
    {
        m_aSpdModFactor = aSpdModFactor;
    }

    public float ASpdModFactor()
    {
        return m_aSpdModFactor;
    }

    public void SetDefModFactor(float defModFactor)
    {
        m_defModFactor = defModFactor;
    }

    public float DefModFactor()
    {
        return m_defModFactor;
    }

    public void SetAtkModFactor(float atkModFactor)
    {
        m_atkModFactor = atkModFactor;
    }

    public float AtkModFactor()
    {
        return m_atkModFactor;
    }

    /// <summary>
    /// Changes the Move clip's frame rate and restarts it if it is playing so the new rate takes
    /// effect.
    /// </summary>
    public void SetMovClipFPS(float clipFPS)
    {
        tk2dSpriteAnimationClip clip = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.Move]);
        clip.fps = clipFPS;
        if (UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.Move)) {
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, true);
        }
    }

    /// <summary>
    /// Sets one frame rate on all four swing clips of body and emotion layers, and on AtkE for
    /// ranged units. It then recomputes the swing lock from AtkA's frame count.
    /// </summary>
    public void SetAtkClipFPS(float clipFPS)
    {
        tk2dSpriteAnimationClip clipA = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkA]);
        clipA.fps = clipFPS;
        tk2dSpriteAnimationClip clipB = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkB]);
        clipB.fps = clipFPS;
        tk2dSpriteAnimationClip clipC = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkC]);
        clipC.fps = clipFPS;
        tk2dSpriteAnimationClip clipD = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkD]);
        clipD.fps = clipFPS;
        if (m_emotionSpriteAnimator != null) {
            tk2dSpriteAnimationClip clipAEmo = m_emotionSpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkA]);
            clipAEmo.fps = clipFPS;
            tk2dSpriteAnimationClip clipBEmo = m_emotionSpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkB]);
            clipBEmo.fps = clipFPS;
            tk2dSpriteAnimationClip clipCEmo = m_emotionSpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkC]);
            clipCEmo.fps = clipFPS;
            tk2dSpriteAnimationClip clipDEmo = m_emotionSpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkD]);
            clipDEmo.fps = clipFPS;
        }
        if (m_attackAct == UnitDefine.AttackAct.range) {
            tk2dSpriteAnimationClip clipE = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)UnitDefine.UnitAnimationType.AtkE]);
            clipE.fps = clipFPS;
        }
        // Frames over frames per second gives seconds: 20 frames at 40 fps is 0.5 s, while 20 at
        // 60 fps is 0.33 s and is raised to the 0.4 s floor.
        m_swipeLockDelay = UnitAnimationClipLength(UnitDefine.UnitAnimationType.AtkA) / clipFPS;
        if (m_swipeLockDelay < 0.4f) {
            m_swipeLockDelay = 0.4f;
        }
    }

    /// <summary>
    /// Return clip's animation total time on given animation type.
    /// </summary>
    public float UnitAnimationClipLength(UnitDefine.UnitAnimationType animationType)
    {
        // The result is the clip's frame count, not seconds; the callers above divide it by a
        // frame rate.
        tk2dSpriteAnimationClip clip = m_bodySpriteAnimator.GetClipByName(UnitDefine.UNIT_ANIMATION_NAMES[(int)animationType]);
        return clip.frames.Length;
    }

    /// <summary>
    /// Replaces the unit's look with a seal sprite: the body moves to layer 31 and a seal object is
    /// placed under the animation hook at the body's height. The emotion sprite is hidden.
    /// </summary>
    public void TurnToSealObject(string sealObjectName)
    {
        m_bodySpriteAnimator.gameObject.layer = 31;

        GameObject sealObject = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.SkillVisualPrefabPath + "SealObject"));
        sealObject.name = "sealObject";
        // The hook sits 30 up under the root, and the extra 30 here stacks on that height.
        sealObject.transform.parent = m_animationHook.transform;
        sealObject.transform.localPosition = new Vector3(0f, 30.0f, -0.01f);
        tk2dSprite sealSprite = sealObject.GetComponent<tk2dSprite>();
        if (sealSprite != null) {
            sealSprite.SetSprite(sealObjectName);
        }
        if (m_emotionSpriteAnimator != null) {
            m_emotionSpriteAnimator.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes TurnToSealObject: the body returns to layer 0, the object named sealObject is
    /// destroyed if present and the emotion sprite shows again.
    /// </summary>
    public void RestoreFromSeal()
    {
        m_bodySpriteAnimator.gameObject.layer = 0;
        Transform sealObjectTrans = m_animationHook.transform.FindChild("sealObject");
        if (sealObjectTrans != null) {
            GameObject.Destroy(sealObjectTrans.gameObject);
        }
        if (m_emotionSpriteAnimator != null) {
            m_emotionSpriteAnimator.gameObject.SetActive(true);
        }
    }
}
