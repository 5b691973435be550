/// <summary>
/// A unit's equipped numbers with the buffs of the team's formation (enemies use formation 0: no buff).
/// </summary>
public class FormationBuffedStats
{
    // Percent raise per formation type:   HP, MP, Atk, Def, ASpd, MoveSpeed
    public static int[][] FORMATION_BUFF_RATES = new int[][] {
        new int[] {  0,  0,  0,  0,  0,  0 },
        new int[] {  0,  0, 10,  0,  0,  0 },
        new int[] {  0,  0,  0, 10,  0,  0 },
        new int[] {  0,  0,  0,  0,  0, 10 },
        new int[] {  0, 10,  0,  0,  0,  0 },
        new int[] {  0,  0,  5,  0,  5,  0 },
        new int[] {  0,  0,  0,  0, 10,  0 },
        new int[] {  5,  0,  5,  0,  0,  0 },
        new int[] { 10,  0,  0,  0,  0,  0 },
        new int[] {  5,  0,  0,  5,  0,  0 },
        new int[] {  0,  5,  0,  0,  5,  0 },
        new int[] {  5,  5,  5,  5,  5,  5 },
    };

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

    public FormationBuffedStats(EquippedUnitStats equippedStats, int formationType)
    {
        int[] rates = FORMATION_BUFF_RATES[formationType];
        MaxHP = equippedStats.MaxHP * (100 + rates[0]) / 100;
        MaxMP = equippedStats.MaxMP * (100 + rates[1]) / 100;
        Atk = equippedStats.Atk * (100 + rates[2]) / 100;
        Def = equippedStats.Def * (100 + rates[3]) / 100;
        // ASpd is the time between attacks: a raise shortens it.
        ASpd = equippedStats.ASpd / (1.0f + rates[4] / 100.0f);
        MoveSpeed = equippedStats.MoveSpeed * (1.0f + rates[5] / 100.0f);
        StamRecoverAmount = equippedStats.StamRecoverAmount;
        ManaRecoverPercentRate = equippedStats.ManaRecoverPercentRate;
        LifeSteal = equippedStats.LifeSteal;
        ManaSteal = equippedStats.ManaSteal;
    }
}
