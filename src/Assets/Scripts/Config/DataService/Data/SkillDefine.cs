/*
 * Holds the SkillUse categories that tag each skill; the enum is the class's only member.
 */
using UnityEngine;

public class SkillDefine
{
    // 技能用途：自动施放时依此决定施放时机 (AutoCastingBehaviorBuilder)
    public enum SkillUse
    {
        None,
        SelfDef,
        Taunt,
        Damage,
        DamageAOE,
        CC,
        Escape,
        Heal,
        AntiCasting,
        Berserk,
        BossDelay,
        Regenerate,
    }
}
