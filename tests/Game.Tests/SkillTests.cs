// Skills: units built through the Arena's own API in the Play scene cast their skills in a fight.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A fight in the Play scene's arena, its level left unstarted: the units are placed through the Arena's own API
// with their data from Hermes, and the arena runs each frame as the level director runs it.
public abstract class ArenaTest : GameTest
{
    protected Arena m_arena;
    protected bool? m_result;
    protected float m_frameTime = PlayerLoop.FrameTime;

    protected void OpenArena()
    {
        // AddUnit writes skills into the unit data Hermes hands out. Clearing first starts each
        // arena from the stored data.
        Hermes.ClearCache();
        Open("Play");
        // Kept off so the level director does not start the level, leaving the test to drive the
        // arena.
        Find<PlaySceneMage>().enabled = false;
        m_arena = Find<Arena>();
        // Null until the fight ends.
        m_arena.SetArenaResultDelegate(win => m_result = win);
        m_arena.StartBattle(SLWiz.GetSave(), SectionData.Mode.Story);
    }

    // A unit of the given data, its first skill replaced when a skill is given ("" for none).
    protected Unit AddUnit(Arena.TeamType team, string unitID, string skillID, int level, UnitDefine.UnitTacticType tactics = UnitDefine.UnitTacticType.Manual)
    {
        UnitData data = Hermes.GetUnitData(unitID);
        // Null keeps the unit's own skills, while "" clears the first one too. The change reaches
        // the arena only through this shared data, since the add calls take just the ID.
        if (skillID != null)
        {
            data.m_skill1 = skillID;
            data.m_skill2 = data.m_skill3 = data.m_skill4 = string.Empty;
        }
        if (team == Arena.TeamType.Player)
        {
            // The slot index is the count so far, so each unit takes the next slot.
            m_arena.AddPlayerUnit(unitID, level, m_arena.GetPlayerUnits().Count, tactics, 1, 1, null, null, null, null, null, null, 0);
            return m_arena.GetPlayerUnits().Last();
        }
        m_arena.AddEnemyUnitAtMarchingDistance(unitID, level, Enemies().Count, true);
        return Enemies().Last();
    }

    protected List<Unit> Enemies()
    {
        return m_arena.GetAllEnemies((int)Arena.TeamType.Player);
    }

    protected bool FightUntil(System.Func<bool> condition, float seconds)
    {
        // The condition is checked before each frame, so an already met one returns true at once.
        // The limit is wall-clock time, and each frame steps the player loop and then runs the
        // arena by Time.deltaTime.
        for (float end = Time.realtimeSinceStartup + seconds; !condition(); m_arena.Run(Time.deltaTime))
        {
            if (Time.realtimeSinceStartup >= end) return false;
            PlayerLoop.Step(m_frameTime);
        }
        return true;
    }

    protected void Fight(float seconds)
    {
        FightUntil(() => false, seconds);
    }
}

public class SkillTests : ArenaTest
{
    // Places the caster with the skill and the others without any, starts the fight and casts the skill.
    Unit Cast(string skillID, Arena.TeamType team, string unitID, int level, params string[] others)
    {
        OpenArena();
        Unit caster = AddUnit(team, unitID, skillID, level);
        foreach (string other in others)
        {
            // IDs ordinally above "500" join the enemy, and "500" and below the player. So "501"
            // is an enemy and "002" a player unit.
            AddUnit(string.CompareOrdinal(other, "500") > 0 ? Arena.TeamType.Enemy : Arena.TeamType.Player, other, "", level);
        }
        m_arena.Fight();
        // A tenth of a second after the fight starts, before the first skill is cast.
        Fight(0.1f);
        caster.CastSkill(0);
        return caster;
    }

    [Fact]
    public void AHitDealsItsMultipleOfTheCastersAttack()
    {
        Unit ryu = Cast("00901001", Arena.TeamType.Player, "002", 9, "501");
        Unit goblin = Enemies()[0];
        // Index 0 of each skill table is the first skill level.
        int damage = UnitDefine.ReceiveDamage(goblin.Def(), (int)(ryu.Atk() * Hermes.GetSkillSpecific().s00901001_atkMultiply[0]));
        Assert.True(FightUntil(() => goblin.CurrentHP() < goblin.MaxHP(), 2f));
        Assert.Equal(goblin.MaxHP() - damage, goblin.CurrentHP());
    }

    [Fact]
    public void ALastingEffectLowersItsTargetsNumbersForItsDuration()
    {
        Cast("00970301", Arena.TeamType.Enemy, "701", 9, "002");
        Unit ryu = m_arena.GetPlayerUnits()[0];
        int atk = ryu.Atk();
        Assert.True(FightUntil(() => ryu.HasEffect("weaken"), 2f));
        float start = Time.time;
        // Worked: Atk 100 with a rate of 0.3 gives 70, with the int cast truncating.
        Assert.Equal((int)(atk * (1f - Hermes.GetSkillSpecific().s00970301_reduceRate[0])), ryu.Atk());
        Assert.True(FightUntil(() => !ryu.HasEffect("weaken"), 15f));
        // 0.2 s either side allows for frame steps.
        Assert.InRange(Time.time - start, Hermes.GetSkillSpecific().s00970301_effectTime[0] - 0.2f, Hermes.GetSkillSpecific().s00970301_effectTime[0] + 0.2f);
        Assert.Equal(atk, ryu.Atk());
    }

    [Fact]
    public void AHealRestoresTheMostWoundedAllyByItsMultiple()
    {
        Unit mei = Cast("00900402", Arena.TeamType.Player, "004", 9, "002");
        Unit ryu = m_arena.GetPlayerUnits()[1];
        ryu.TakeDamage(200, Color.red, false, string.Empty, string.Empty, 0f, mei);
        int hp = ryu.CurrentHP();
        Assert.True(FightUntil(() => ryu.CurrentHP() > hp, 3f));
        Assert.Equal(hp + (int)(mei.Atk() * Hermes.GetSkillSpecific().s00900402_healRate[0]), ryu.CurrentHP());
    }

    [Fact]
    public void ASummonCallsAUnitOfTheSkillsLevelIntoTheCastersTeam()
    {
        Unit boss = Cast("00970403", Arena.TeamType.Enemy, "704", 9);
        // The level from the unit data counts from 1 and the table from 0. The summoned level is
        // the table entry plus 1.
        int skillLevel = boss.UnitLevelData().m_specifySkill1Level - 1;
        Assert.True(FightUntil(() => Enemies().Count == 2, 3f));
        Unit summoned = Enemies()[1];
        Assert.True(summoned.IsSummoned());
        Assert.Equal("704", summoned.CharacterID());
        Assert.Equal(Hermes.GetSkillSpecific().s00970403_unitLevel[skillLevel] + 1, summoned.Level());

        // A unit summoned for the player's team joins it, and recovers the mana it loses.
        Unit ryu = AddUnit(Arena.TeamType.Player, "002", null, 9);
        ryu.SummonUnit("002", 8);
        Assert.True(FightUntil(() => m_arena.GetPlayerUnits().Count == 2, 1f));
        Unit ally = m_arena.GetPlayerUnits()[1];
        Assert.True(ally.IsSummoned());
        Assert.DoesNotContain(ally, Enemies());
        ally.BurnMP(50, false, "");
        float mana = ally.ManaRate();
        Assert.True(FightUntil(() => ally.ManaRate() > mana, 7f));
    }

    [Fact]
    public void AReflectedOrUnattributedHitLandsOnTheRightUnit()
    {
        OpenArena();
        Unit ryu = AddUnit(Arena.TeamType.Player, "002", "", 9);
        Unit goblin = AddUnit(Arena.TeamType.Enemy, "501", "", 0);
        BattleStatistic.ClearTotalDamageOutput();
        goblin.SetFeedback(true);
        // With feedback on, the target takes 0 and the attacker is hurt. The reflected hit is not
        // credited to 002.
        Assert.Equal(0, goblin.TakeSkillDamage(ryu.Atk(), Color.blue, true, "", "", 1f, ryu));
        Assert.True(ryu.CurrentHP() < ryu.MaxHP());
        Assert.False(BattleStatistic.TotalDamageOutputByCharacter.ContainsKey("002"));

        // A hit with no attacker (the damage methods allow for none).
        goblin.SetFeedback(false);
        Assert.True(goblin.TakeDamage(5, Color.red, false, "", "", 0f, null) > 0);
        int hp = goblin.CurrentHP();
        Assert.True(goblin.TakePercentageOfCurrentHealthDamage(0.5f, Color.red, false, "", "", 0f, null) > 0);
        Assert.True(goblin.CurrentHP() < hp);

        // The damage score is the attack over the attack interval, even while no attack is cooling down.
        Assert.Equal(goblin.Atk() / goblin.UnitLevelData().m_aSpd, goblin.DamageOutputScore(), 3);
    }

    [Fact]
    public void ASelfEffectRefreshedByAnotherCasterEndsOnItsOwnUnit()
    {
        OpenArena();
        Unit ryu = AddUnit(Arena.TeamType.Player, "002", "", 9);
        Unit mei = AddUnit(Arena.TeamType.Player, "004", "", 9);
        // Each effect is added once by ryu and once by mei. Both must end on ryu and clear its
        // flags.
        ryu.AddEffect(new Effect_Feedback(ryu, ryu, 0.5f));
        ryu.AddEffect(new Effect_Feedback(mei, ryu, 0.5f));
        ryu.AddEffect(new Effect_Invulnerable(ryu, 0.5f));
        ryu.AddEffect(new Effect_Invulnerable(mei, 0.5f));
        Assert.True(ryu.IsFeedback() && ryu.IsInvulnerable());
        Assert.True(FightUntil(() => !ryu.HasEffect("feedback") && !ryu.HasEffect("invulnerable"), 2f));
        Assert.False(ryu.IsFeedback() || ryu.IsInvulnerable());
    }

    [Fact]
    public void ABlinkMovesTheCasterOntoItsTarget()
    {
        Unit witch = Cast("00960301", Arena.TeamType.Enemy, "602", 9, "002");
        Unit ryu = m_arena.GetPlayerUnits()[0];
        Assert.True(FightUntil(() => Mathf.Abs(witch.CurrentPosition().x - ryu.CurrentPosition().x) < 1f, 2f));

        // With no enemy to blink to, it blinks away all the same.
        witch = Cast("00960301", Arena.TeamType.Enemy, "602", 9);
        Vector2 from = witch.CurrentPosition();
        Assert.True(FightUntil(() => witch.CurrentPosition() != from, 2f));
    }

    [Fact]
    public void EverySkillTheBuilderKnowsIsCastInAFightAndEnds()
    {
        // The keys of this private static dictionary are the skill IDs the builder knows.
        var builders = (IDictionary)typeof(SkillBehaviorBuilder).GetField("m_bbDelegateDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Longer frames fit every skill's cast within the time limits.
        m_frameTime = 0.1f;
        // 00950701 is a skill without a behaviour in the builder: nothing to cast.
        foreach (string id in builders.Keys.Cast<string>().Where(id => SkillBehaviorBuilder.GetSkillBehavior(id, 0) != null))
        {
            // IDs starting "0090" are cast by player unit 002, and the rest by enemy 701.
            bool player = id.StartsWith("0090");
            Unit caster = player ? Cast(id, Arena.TeamType.Player, "002", 9, "004", "503", "501") : Cast(id, Arena.TeamType.Enemy, "701", 9, "501", "002", "004");
            // Casting spends mana or stamina, so both full means the skill never went off.
            Assert.False(caster.IsManaFull() && caster.IsStamFull(), id + " was not cast");
            // Back in its default tree, the caster can cast again.
            Assert.True(FightUntil(() => caster.CurrentHP() <= 0 || caster.CastSkill(player ? "00900401" : "00950401", 0, 0, 0), 8f), id + " never ended");
            // Any logged error during any skill fails the test.
            Assert.DoesNotContain(Debug.History, line => line.Contains("Error"));
        }
    }
}
