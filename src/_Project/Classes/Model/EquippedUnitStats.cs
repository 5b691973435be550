using UnityEngine;

/// <summary>
/// A unit's numbers at its level with its armor, weapon and trinket and their additions.
/// The ...Up flags tell which numbers an addition raised (shown in magic color).
/// </summary>
public class EquippedUnitStats
{
    public int MaxHP { get; private set; }
    public int MaxMP { get; private set; }
    public int Atk { get; private set; }
    public int Def { get; private set; }
    public float ASpd { get; private set; }
    public float MoveSpeed { get; private set; }
    public int StamRecoverAmount { get; private set; }
    public float ManaRecoverPercentRate { get; private set; }
    public int LifeSteal { get; private set; }
    public int ManaSteal { get; private set; }

    public bool MaxHPUp { get; private set; }
    public bool MaxMPUp { get; private set; }
    public bool AtkUp { get; private set; }
    public bool DefUp { get; private set; }
    public bool ASpdUp { get; private set; }
    public bool MoveSpeedUp { get; private set; }
    public bool StamRecoverAmountUp { get; private set; }
    public bool ManaRecoverPercentRateUp { get; private set; }
    public bool LifeStealUp { get; private set; }
    public bool ManaStealUp { get; private set; }

    public EquippedUnitStats(UnitData unitData, UnitLevelData unitLevelData, Armor armor, Weapon weapon, Trinket trinket)
    {
        // Sum the additions (...Rate are percents)
        int hpUp = 0, mpUp = 0, defUp = 0, aSpdUpRate = 0, moveSpeedUpRate = 0;
        int manaRecoverUpRate = 0, stamRecoverUpRate = 0, lifeStealRate = 0, manaStealRate = 0;
        float dpsUp = 0.0f;
        if (armor != null && armor.m_armorAdditionData != null) {
            ArmorAdditionData aa = armor.m_armorAdditionData;
            hpUp += aa.m_hpUp;
            mpUp += aa.m_manaUp;
            defUp += aa.m_defUp;
            manaRecoverUpRate += aa.m_manaRecoverUpRate;
            stamRecoverUpRate += aa.m_stamRecoverUpRate;
            moveSpeedUpRate += aa.m_moveSpeedUpRate;
        }
        if (weapon != null && weapon.m_weaponAdditionData != null) {
            WeaponAdditionData wa = weapon.m_weaponAdditionData;
            dpsUp += wa.m_dpsUp;
            hpUp += wa.m_hpUp;
            mpUp += wa.m_manaUp;
            aSpdUpRate += wa.m_aSpdUpRate;
            lifeStealRate += wa.m_lifeStealRate;
            manaStealRate += wa.m_manaStealRate;
        }
        if (trinket != null && trinket.m_trinketAdditionData != null) {
            TrinketAdditionData ta = trinket.m_trinketAdditionData;
            dpsUp += ta.m_dpsUp;
            defUp += ta.m_defUp;
            manaRecoverUpRate += ta.m_manaRecoverUpRate;
            stamRecoverUpRate += ta.m_stamRecoverUpRate;
            lifeStealRate += ta.m_lifeStealRate;
            manaStealRate += ta.m_manaStealRate;
        }

        MaxHP = unitLevelData.m_maxHP + hpUp;
        MaxMP = unitLevelData.m_maxMP + mpUp;

        // ASpd is the time between attacks: the unit's own, shortened by the attack speed raise.
        ASpd = unitLevelData.m_aSpd / (1.0f + aSpdUpRate / 100.0f);

        // Damage per second of the weapon (its attack at its own interval) and of the additions, dealt at the unit's interval.
        float atk = unitLevelData.m_atk + dpsUp * unitLevelData.m_aSpd;
        if (weapon != null) {
            atk += weapon.m_weaponData.m_atk * unitLevelData.m_aSpd / weapon.m_weaponData.m_aSpd;
        }
        if (trinket != null) {
            atk += trinket.m_trinketData.m_atk;
        }
        Atk = Mathf.RoundToInt(atk);

        int def = unitLevelData.m_def + defUp;
        if (armor != null) {
            def += armor.m_armorData.m_def;
        }
        if (trinket != null) {
            def += trinket.m_trinketData.m_def;
        }
        Def = def;

        MoveSpeed = unitLevelData.m_movSpd * (1.0f + moveSpeedUpRate / 100.0f);
        ManaRecoverPercentRate = UnitDefine.BASE_MANA_RECOVER_PERCENTRATE * (1.0f + manaRecoverUpRate / 100.0f);
        StamRecoverAmount = Mathf.RoundToInt(UnitDefine.BASE_STAM_RECOVER_AMOUNT * (1.0f + stamRecoverUpRate / 100.0f));

        // Steals are a share of each hit's attack, at least 1 when there is any.
        LifeSteal = Mathf.CeilToInt(Atk * lifeStealRate / 100.0f);
        ManaSteal = Mathf.CeilToInt(Atk * manaStealRate / 100.0f);

        MaxHPUp = hpUp > 0;
        MaxMPUp = mpUp > 0;
        AtkUp = dpsUp > 0.0f;
        DefUp = defUp > 0;
        ASpdUp = aSpdUpRate > 0;
        MoveSpeedUp = moveSpeedUpRate > 0;
        StamRecoverAmountUp = stamRecoverUpRate > 0;
        ManaRecoverPercentRateUp = manaRecoverUpRate > 0;
        LifeStealUp = lifeStealRate > 0;
        ManaStealUp = manaStealRate > 0;
    }
}
