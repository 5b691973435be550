/*
 * Holds shared unit definitions: nested enums, public static tuning values and one damage formula.
 * Nothing needs an instance. The values are plain static fields rather than constants, so a change
 * made at runtime is seen by every reader.
 */
using UnityEngine;

public class UnitDefine
{
    public enum AttackAct
    {
        melee,
        range,
    }

    //职业，也就是定位分类
    public enum Role
    {
        Tank,    //刺客也很肉，甚至比坦克更肉...
        Damage, //输出
        Support,    //辅助
        Assistant,
    }
    public enum UnitFacing
    {
        Right,
        Left,
        Any,
    }

    public enum UnitTacticType
    {
        Auto,   //自动
        SemiAuto,   //半自动
        Manual, //手动
    }
    public static float[] SWITCH_AGGRO_BASE_RATE = new float[] { 0.33f, 0.20f, 0.25f };
    public static float PRIME_ASPD = 1.75f;
    //有关系数
    public static float BASE_MANA_RECOVER_PERCENTRATE = 0.02f;  //魔法回复，百分比
    public static int BASE_STAM_RECOVER_AMOUNT = 5;  //体力回复数值
    public static float BASE_ASPD = 1f;   //基础攻速，不受装备加成
    public static float BASE_MANA_RECOVER_CYCLETIME = 6.0f;   //每6秒回复
    public static float BASE_STAM_RECOVER_CYCLETIME = 1.0f;   //每1秒回复
    public static float DR_FACTOR = 100.0f;   //伤害削减系数
    public static float ELITE_MOB_FACTOR_HP = 3.0f;   //精英小怪
    public static float ELITE_MOB_FACTOR_MP = 1.0f;     //精英小怪
    public static float ELITE_MOB_FACTOR_ATK = 1.3f;  //精英小怪
    public static float ELITE_MOB_FACTOR_DEF = 2.0f;  //精英小怪
    public static int STD_CLEAR_TIME_MOB = 10;   //普通怪出现之后标准通过时间
    public static int STD_CLEAR_TIME_MBOSS = 40;   //精英怪出现之后标准通过时间
    public static int STD_CLEAR_TIME_BBOSS = 60;   //BOSS出现之后标准通过时间
    //static member function
    public static int ReceiveDamage(int def, int dmg)
    {
        // Damage is scaled by 1 - def/(def + DR_FACTOR). For def 100 and dmg 200 the ratio is 0.5
        // and 100 comes back; def 0 leaves dmg unchanged.
        float result = def / (def + DR_FACTOR);
        // The cast truncates toward zero. For example, def 50 and dmg 7 give 7 * 0.667 = 4.67,
        // which is returned as 4.
        return (int)(dmg * (1 - result));
    }
    //单位动画类型
    public enum UnitAnimationType
    {
        /// <summary>
        /// UNIT_ANIMATION_NAMES lists the same fifteen names in this same order, so indexing it
        /// with the int of a value yields that value's name.
        /// </summary>
        AtkA,
        AtkB,
        AtkC,
        AtkD,
        AtkE,
        AtkEnd,
        AtkStd,
        Def,
        JumpDown,
        JumpPrep,
        JumpUp,
        Move,
        None,
        Out,
        Std,
    }
    //单位动画名字
    public static string[] UNIT_ANIMATION_NAMES = new string[]{
        "AtkA",
        "AtkB",
        "AtkC",
        "AtkD",
        "AtkE",
        "AtkEnd",
        "AtkStd",
        "Def",
        "JumpDown",
        "JumpPrep",
        "JumpUp",
        "Move",
        "None",
        "Out",
        "Std",
    };
}
