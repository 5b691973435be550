/*
 * Maps string skill IDs to factory methods that build a behavior tree for one cast of that skill,
 * and to optional arena checks that decide whether the skill may be cast at all. The static
 * constructor fills both maps once. GetSkillBehavior looks up the ID and calls its factory with
 * the skill level. EnvironmentMeetCastingRequire looks up the same ID in the second map and
 * returns true when no check is registered. Every factory that returns a tree builds a root
 * Sequence that starts with the skill's start action in a count-1 CounterDecorator, followed by
 * child sequences that pair DelayCondition or TimerCondition nodes with the skill's own actions
 * and finish with its end action. Each call creates new node objects, so two casts never share a
 * tree, and only the actions a factory passes the level to can vary by level.
 */
using System.Collections.Generic;

/// <summary>
/// 技能行为构造器
/// </summary>
public static  class SkillBehaviorBuilder {
    //技能行为构造委托
    private delegate Behavior BehaviourBuilderDelegate(int skillLevel);
    //技能行为构造委托字典，其中key为技能ID，依据技能ID映射到技能行为构造器
    private static Dictionary<string, BehaviourBuilderDelegate> m_bbDelegateDic;
    //技能施放条件构造委托
    private delegate bool EnvironmentMeetCastingRequireDelegate(Arena arena, int casterTeamID);
    //技能施放条件构造委托字典，其中key为技能ID，依据技能ID映射到技能施放条件构造器
    private static Dictionary<string, EnvironmentMeetCastingRequireDelegate> m_crDelegateDic;

    /// <summary>
    /// Runs once, before the first use of any static member, so both dictionaries exist before
    /// GetSkillBehavior or EnvironmentMeetCastingRequire can read them. If anything here throws,
    /// such as a repeated key, the type fails to initialize and every later call into this class
    /// throws a TypeInitializationException.
    /// </summary>
    static SkillBehaviorBuilder()
    {
        // Each key must appear only once: the collection initializer calls Add, and a duplicate
        // string throws ArgumentException during type initialization. To add a skill, write a
        // builder below and register its ID here; an ID left out makes GetSkillBehavior return
        // null. The entry for 00950701 is registered, but its builder returns null, so callers
        // cannot tell it apart from an unknown ID.
        m_bbDelegateDic = new Dictionary<string, BehaviourBuilderDelegate>() {
            {"00900101",S00900101 },{"00900102",S00900102 },
            {"00900201",S00900201 },{"00900202",S00900202 },
            {"00900301",S00900301 },{"00900302",S00900302 },
            {"00900401",S00900401 },{"00900402",S00900402 },
            {"00900501",S00900501 },{"00900502",S00900502 },
            {"00900601",S00900601 },{"00900602",S00900602 },
            {"00900701",S00900701 },{"00900702",S00900702 },
            {"00900801",S00900801 },{"00900802",S00900802 },
            {"00900901",S00900901 },{"00900902",S00900902 },
            {"00901001",S00901001 },{"00901002",S00901002 },
            {"00901101",S00901101 },{"00901102",S00901102 },
            {"00901201",S00901201 },{"00901202",S00901202 },

            {"00950101",S00950101 },
            {"00950201",S00950201 },
            {"00950301",S00950301 },
            {"00950401",S00950401 },
            {"00950601",S00950601 },
            {"00950701",S00950701 },
            {"00950801",S00950801 },
            {"00950901",S00950901 },
            {"00951001",S00951001 },
            {"00951101",S00951101 },
            {"00951401",S00951401 },
            {"00951701",S00951701 },
            {"00951801",S00951801 },
            {"00951901",S00951901 },
            {"00952101",S00952101 },
            {"00952201",S00952201 },

            {"00960101",S00960101 },
            {"00960201",S00960201 },
            {"00960202",S00960202 },
            {"00960301",S00960301 },
            {"00960302",S00960302 },
            {"00960401",S00960401 },

            {"00970101",S00970101 },
            {"00970102",S00970102 },
            {"00970201",S00970201 },
            {"00970202",S00970202 },
            {"00970301",S00970301 },
            {"00970401",S00970401 },
            {"00970402",S00970402 },
            {"00970403",S00970403 },
            {"00970501",S00970501 },
            {"00970502",S00970502 },
            {"00970503",S00970503 },
            {"00970601",S00970601 },
            {"00970602",S00970602 },
            {"00970603",S00970603 },
            {"00970701",S00970701 },
            {"00970702",S00970702 },
            {"00970703",S00970703 },
            {"00970801",S00970801 },
            {"00970802",S00970802 },
            {"00970803",S00970803 }
        };

        // Only these nine IDs have a casting check, and all of them use HasEnemyInArena. Every
        // other ID passes EnvironmentMeetCastingRequire, whether or not it has a behavior builder.
        // New entries here also need unique keys, or initialization fails the same way as for the
        // behavior map.
        m_crDelegateDic = new Dictionary<string, EnvironmentMeetCastingRequireDelegate> {
            {"00900101",HasEnemyInArena },{"00900102",HasEnemyInArena },
            {"00900201",HasEnemyInArena },
            {"00900302",HasEnemyInArena },
            {"00900502",HasEnemyInArena },
            {"00900701",HasEnemyInArena },
            {"00900901",HasEnemyInArena },
            {"00901001",HasEnemyInArena },
            {"00901201",HasEnemyInArena },
       };
    }

    /// <summary>
    /// 构建与技能ID和技能等级相对应的技能行为
    /// </summary>
    /// <param name="skillID">技能ID</param>
    /// <param name="skillLevel">技能等级</param>
    /// <returns>对应的技能行为</returns>
    public static Behavior GetSkillBehavior(string skillID, int skillLevel)
    {
        // ContainsKey throws ArgumentNullException for a null skillID instead of returning false,
        // so callers must pass a non-null ID. The check followed by the indexer is two lookups;
        // the indexer cannot throw because the key was just confirmed.
        if (m_bbDelegateDic.ContainsKey(skillID))
        {
            // The builder runs right away, so the caller gets a newly built tree for this level
            // rather than a stored one. For example, GetSkillBehavior("00900101", 2) runs
            // S00900101(2) and gets a tree whose fire action was created with level 2.
            return m_bbDelegateDic[skillID](skillLevel);
        }
        // Null covers both unregistered IDs and registered builders that return null, so callers
        // must check for null before running the result.
        return null;
    }

    /// <summary>
    /// Three-shot skill. After the count-1 start action comes a counter of count 3 around a
    /// sequence of a 0.2 timer and the fire action. Then the back sequence turns to the target,
    /// waits 0.4 and runs the end action. The timer values alone add 3 × 0.2 = 0.6 before the 0.4
    /// delay. Only the fire action receives the level, so anything that should scale with level has
    /// to be handled there.
    /// </summary>
    private static Behavior S00900101(int skillLevel)
    {
       Sequence frontLevel = new Sequence();
       Sequence backLevel = new Sequence();

       // The TimerCondition sits inside the repeated sequence, so it comes before every fire
       // action. Moving it outside the counter would place it ahead of the first shot only.
       Decorator fireLogic = new CounterDecorator(
           new Sequence().AddChild(new TimerCondition(0.2f)).AddChild(new Skill_00900101_FireAction(skillLevel)),
           3);
      
       // The turn toward the target is the first child of the back sequence, so it happens after
       // the last shot and before the 0.4 delay and the end action.
       backLevel.AddChild(new FaceTargetEnemyAction())
           .AddChild(new DelayCondition(0.4f))
           .AddChild(new Skill_00900101_EndAction());

       // Children are added in this order: start, the repeated fire, then the back sequence with
       // the end action. Reordering these calls changes which step comes first in the cast.
       frontLevel.AddChild(new CounterDecorator(new Skill_00900101_StartAction(), 1))
                 .AddChild(fireLogic)
                 .AddChild(backLevel);
      
       return frontLevel;//行为
    }

    /// <summary>
    /// Two-step skill whose level goes to the end action rather than the active one. Both back
    /// sequences turn to the target before their delays of 0.45 and then 1.3, which add to 1.75
    /// from start to end.
    /// </summary>
    private static Behavior S00900102(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence();
        Sequence backLevel_2 = new Sequence();

        // The active action sits in a count-1 counter, just as the start action does; the end
        // action in backLevel_2 is not wrapped.
        backLevel_1.AddChild(new FaceTargetEnemyAction())
                   .AddChild(new DelayCondition(0.45f))
                   .AddChild(new CounterDecorator(new Skill_00900102_ActiveAction(), 1));

        backLevel_2.AddChild(new FaceTargetEnemyAction())
                   .AddChild(new DelayCondition(1.3f))
                   .AddChild(new Skill_00900102_EndAction(skillLevel));

        // Start first, then backLevel_1 with the active action, then backLevel_2 with the
        // level-bearing end action.
        frontLevel.AddChild(new CounterDecorator(new Skill_00900102_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Single back sequence: face the target, wait 0.6, then run the end action, which is the only
    /// node given the level.
    /// </summary>
    private static Behavior S00900201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction())
                 .AddChild(new DelayCondition(0.6f))
                 .AddChild(new Skill_00900201_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900201_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Same shape as S00900201 with a 0.4 delay, but here the level goes to the start action and
    /// the end action takes none, so anything level-dependent comes from the start of the cast.
    /// </summary>
    private static Behavior S00900202(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction())
                 .AddChild(new DelayCondition(0.4f))
                 .AddChild(new Skill_00900202_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00900202_StartAction(skillLevel), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Four stages: the pre-active, active and end actions follow delays of 1.0, 0.4 and 0.4, 1.8
    /// in all. The level goes only to the pre-active action, and none of the back sequences turns
    /// to the target.
    /// </summary>
    private static Behavior S00900301(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(),backLevel_2 = new Sequence(), backLevel_3 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(1.0f)).
                  AddChild(new CounterDecorator(new Skill_00900301_PreActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.4f)).
                 AddChild(new CounterDecorator(new Skill_00900301_ActiveAction(), 1));

        backLevel_3.AddChild(new DelayCondition(0.4f)).
                 AddChild(new Skill_00900301_EndAction());

        // The active and pre-active actions are wrapped in count-1 counters like the start action,
        // while the end action in backLevel_3 is left bare.
        frontLevel.AddChild(new CounterDecorator(new Skill_00900301_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3);

        return frontLevel;
    }

    /// <summary>
    /// Same four-stage layout as S00900301, but with delays of 0.25, 0.25 and 0.4 (0.9 in all), and
    /// the level goes to the active action instead of the pre-active one.
    /// </summary>
    private static Behavior S00900302(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(), backLevel_3 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.25f)).
                 AddChild(new CounterDecorator(new Skill_00900302_PreActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.25f)).
                 AddChild(new CounterDecorator(new Skill_00900302_ActiveAction(skillLevel), 1));

        backLevel_3.AddChild(new DelayCondition(0.4f)).
                 AddChild(new Skill_00900302_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00900302_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level. S00900402 below has the same numbers
    /// and differs only in the action classes it creates.
    /// </summary>
    private static Behavior S00900401(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00900401_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900401_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    private static Behavior S00900402(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00900402_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900402_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// The active action runs after a 0.8 delay and the end action, which gets the level, after a
    /// further 0.2, for 1.0 in delay values.
    /// </summary>
    private static Behavior S00900501(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.8f)).
                  AddChild(new CounterDecorator(new Skill_00900501_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.2f)).
                  AddChild(new Skill_00900501_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900501_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Reads the sound data from Hermes.GetSkillSpecific() while the tree is built, so
    /// PlaySoundAction gets whatever slash sound that object holds at build time, not at play time.
    /// </summary>
    private static Behavior S00900502(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(), backLevel_3 = new Sequence();

        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // Repeated sound: a counter of count 12 around a 0.1 timer and a PlaySoundAction, after a
        // 0.05 delay. The timer values alone add 12 × 0.1 = 1.2.
        backLevel_3.AddChild(new DelayCondition(0.05f))
                   .AddChild(new CounterDecorator(new Sequence()
                                                    .AddChild(new TimerCondition(0.1f))
                                                    .AddChild(new PlaySoundAction(skillSpecific.s00900502_slashSound))
                                                     , 12));

        backLevel_1.AddChild(new DelayCondition(0.3f)).
                  AddChild(new CounterDecorator(new Skill_00900502_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.5f))
                     .AddChild(new Skill_00900502_EndAction(skillLevel));

        // backLevel_3 is added between backLevel_1 and backLevel_2 despite its number. The sound
        // loop therefore runs after the active action and before the 0.5 delay and the end action;
        // changing the order of these calls moves the end action.
        frontLevel.AddChild(new CounterDecorator(new Skill_00900502_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_3)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// The active action runs after 0.2 and the end action, which gets the level, after 0.6 more.
    /// </summary>
    private static Behavior S00900601(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.2f)).
                  AddChild(new CounterDecorator(new Skill_00900601_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.6f)).AddChild(new Skill_00900601_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900601_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Same layout as S00900601, with delays of 0.5 and then 0.6, 1.1 in delay values.
    /// </summary>
    private static Behavior S00900602(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.5f)).
                  AddChild(new CounterDecorator(new Skill_00900602_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.6f))
                  .AddChild(new Skill_00900602_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900602_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// The keep action sits directly in the root sequence, between the two back sequences, with no
    /// counter around it, unlike the start and active actions. S00970101 uses the same layout. The
    /// level goes to the active action, not the end action.
    /// </summary>
    private static Behavior S00900701(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.3f))
                   .AddChild(new CounterDecorator(new Skill_00900701_ActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.6f))
                   .AddChild(new Skill_00900701_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00900701_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(new Skill_00900701_KeepAction())
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.6 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00900702(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.6f)).AddChild(new Skill_00900702_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00900702_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00900801(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00900801_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00900801_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 1.5 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00900802(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel =new Sequence();

        backLevel.AddChild(new DelayCondition(1.5f)).
                 AddChild(new Skill_00900802_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00900802_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Five stages with delays of 0.25, 0.25, 0.3 and 0.55, 1.35 in all. Here the level goes to two
    /// nodes, the post-active and pre-end actions; the active and end actions get none.
    /// </summary>
    private static Behavior S00900901(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(), backLevel_3 = new Sequence(), backLevel_4 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.25f))
                   .AddChild(new CounterDecorator(new Skill_00900901_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.25f))
                    .AddChild(new CounterDecorator(new Skill_00900901_PostActiveAction(skillLevel), 1));

        backLevel_3.AddChild(new DelayCondition(0.3f))
                    .AddChild(new CounterDecorator(new Skill_00900901_PreEndAction(skillLevel), 1));

        backLevel_4.AddChild(new DelayCondition(0.55f))
                    .AddChild(new Skill_00900901_EndAction());

        // Each stage appears once, in this order: start, active, post-active, pre-end, end. Only
        // the last stage's action has no count-1 counter around it.
        frontLevel.AddChild(new CounterDecorator(new Skill_00900901_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3)
                  .AddChild(backLevel_4);

        return frontLevel;
    }


    /// <summary>
    /// The active action runs after 0.42 and the end action, with the level, after 1.08, so the
    /// delays add to 0.42 + 1.08 = 1.5. S00970501 uses the same numbers with its own action
    /// classes.
    /// </summary>
    private static Behavior S00900902(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.42f))
                    .AddChild(new CounterDecorator(new Skill_00900902_ActiveAction(), 1));
       
        backLevel_2.AddChild(new DelayCondition(1.08f)).
                    AddChild(new Skill_00900902_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00900902_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// The active action, with the level, runs after 0.5 and the end action after 0.3 more.
    /// </summary>
    private static Behavior S00901001(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.5f))
                    .AddChild(new CounterDecorator(new Skill_00901001_ActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.3f))
                    .AddChild(new Skill_00901001_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00901001_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.9 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00901002(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.9f)).AddChild(new Skill_00901002_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00901002_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level. S00901102 below has the same
    /// numbers.
    /// </summary>
    private static Behavior S00901101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00901101_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00901101_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    private static Behavior S00901102(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00901102_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00901102_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// The longest of the staged skills: pre-active after 0.6, active after 0.1, a repeated keep
    /// step, pre-end after 0.7 and end after 0.45. Only the keep and pre-end actions receive the
    /// level. S00970701 is built with exactly the same numbers.
    /// </summary>
    private static Behavior S00901201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(),
                 backLevel_3 = new Sequence(),backLevel_4 = new Sequence(),
                 backLevel_5 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.6f))
                   .AddChild(new CounterDecorator(new Skill_00901201_PreActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.1f))
                    .AddChild(new CounterDecorator(new Skill_00901201_ActiveAction(), 1));

        //实际时间为 0.095*14=1.33
        backLevel_3.AddChild(new DelayCondition(0.08f))
                    .AddChild(new CounterDecorator(new Sequence().
                                 AddChild(new TimerCondition(0.095f)).
                                 AddChild(new Skill_00901201_KeepAction(skillLevel)), 14));

        // Uses a count of 1, like the active actions, whereas the keep step above uses count 14.
        // The delay values 0.6 + 0.1 + 0.08 + 0.7 + 0.45 add to 1.93, not counting the repeated
        // keep timer.
        backLevel_4.AddChild(new DelayCondition(0.7f))
                    .AddChild(new CounterDecorator(new Skill_00901201_PreEndAction(skillLevel), 1));

        backLevel_5.AddChild(new DelayCondition(0.45f))
                    .AddChild(new Skill_00901201_EndAction());

        // The five back sequences are added strictly in number order after the start action, so
        // pre-active, active, keep, pre-end and end follow one another as listed.
        frontLevel.AddChild(new CounterDecorator(new Skill_00901201_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3)
                  .AddChild(backLevel_4)
                  .AddChild(backLevel_5);

        return frontLevel;
    }

    /// <summary>
    /// The active action, with the level, runs after 1.0 and the end action after 0.5.
    /// </summary>
    private static Behavior S00901202(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(1.0f))
                  .AddChild(new CounterDecorator(new Skill_00901202_ActiveAction(skillLevel), 1));
        backLevel_2.AddChild(new DelayCondition(0.5f))
                    .AddChild(new Skill_00901202_EndAction());
        frontLevel.AddChild(new CounterDecorator(new Skill_00901202_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Two-shot version of S00900101: a counter of count 2 around a 0.2 timer and the fire action,
    /// so the timer values add 2 × 0.2 = 0.4. Then it faces the target, waits 0.2 and ends. Only
    /// the fire action takes the level.
    /// </summary>
    private static Behavior S00950101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence();

        Decorator fireLogic = new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.2f)).AddChild(new Skill_00950101_FireAction(skillLevel)),
             2);

        backLevel_1.AddChild(new FaceTargetEnemyAction())
                    .AddChild(new DelayCondition(0.2f))
                    .AddChild(new Skill_00950101_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00950101_StartAction(), 1))
                  .AddChild(fireLogic)
                  .AddChild(backLevel_1);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.6, then run the end action with the level. The builders from here
    /// through S00952201 share this start-then-back shape and differ mainly in the delay and in
    /// whether they turn to the target first.
    /// </summary>
    private static Behavior S00950201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction())
                 .AddChild(new DelayCondition(0.6f))
                 .AddChild(new Skill_00950201_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950201_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Same as S00950201, with its own action classes and the same 0.6 delay.
    /// </summary>
    private static Behavior S00950301(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(0.6f)).
                  AddChild(new Skill_00950301_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950301_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00950401(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00950401_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950401_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.6, then end with the level.
    /// </summary>
    private static Behavior S00950601(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                   AddChild(new DelayCondition(0.6f)).
                   AddChild(new Skill_00950601_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950601_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Returns null for every level, so GetSkillBehavior("00950701", n) gives null even though the
    /// ID is registered; skillLevel is never read.
    /// </summary>
    private static Behavior S00950701(int skillLevel)
    {
        return null;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00950801(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00950801_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950801_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00950901(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00950901_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00950901_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target and wait 2.0, the longest single delay in this block, then end with the
    /// level.
    /// </summary>
    private static Behavior S00951001(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(2.0f)).
                  AddChild(new Skill_00951001_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951001_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00951101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00951101_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951101_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.6, then end with the level.
    /// </summary>
    private static Behavior S00951401(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(0.6f)).
                  AddChild(new Skill_00951401_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951401_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Unlike most of its neighbours, this tree has no FaceTargetEnemyAction: the back sequence is
    /// just the 1.5 delay and the end action.
    /// </summary>
    private static Behavior S00951701(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.5f)).//实际1.5
                 AddChild(new Skill_00951701_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951701_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00951801(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00951801_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951801_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.6, then end with the level.
    /// </summary>
    private static Behavior S00951901(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(0.6f)).
                  AddChild(new Skill_00951901_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00951901_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.4, then end with the level.
    /// </summary>
    private static Behavior S00952101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(0.4f)).
                  AddChild(new Skill_00952101_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00952101_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// No FaceTargetEnemyAction here either: a 1.0 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00952201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f))
                 .AddChild(new Skill_00952201_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00952201_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level. None of the builders in this block
    /// turns to the target.
    /// </summary>
    private static Behavior S00960101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f))
                .AddChild(new Skill_00960101_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00960101_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.9 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00960201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.9f))
                 .AddChild(new Skill_00960201_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00960201_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 2.0 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00960202(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(2.0f))
                 .AddChild(new Skill_00960202_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00960202_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// The active action runs after 0.35 and the end action after 0.35 more. The level is never
    /// read, so this tree is the same at every level.
    /// </summary>
    private static Behavior S00960301(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.35f))
                    .AddChild(new CounterDecorator(new Skill_00960301_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.35f))
                    .AddChild(new Skill_00960301_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00960301_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);
        return frontLevel;
    }

    /// <summary>
    /// A single stage with the longest delay of any builder here, 2.5, before the end action with
    /// the level.
    /// </summary>
    private static Behavior S00960302(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(2.5f))
                    .AddChild(new Skill_00960302_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00960302_StartAction(), 1))
                  .AddChild(backLevel_1);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.9 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00960401(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.9f))
                    .AddChild(new Skill_00960401_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00960401_StartAction(), 1))
                  .AddChild(backLevel_1);

        return frontLevel;
    }

    /// <summary>
    /// Same layout as S00900701: the active action with the level after 0.3, an unwrapped keep
    /// action in the root, then the end after 0.6.
    /// </summary>
    private static Behavior S00970101(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.3f)).
                  AddChild(new CounterDecorator(new Skill_00970101_ActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.6f)).
                  AddChild(new Skill_00970101_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00970101_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(new Skill_00970101_KeepAction())
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.6 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970102(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.6f)).AddChild(new Skill_00970102_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970102_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 0.6, then end with the level.
    /// </summary>
    private static Behavior S00970201(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(0.6f)).
                  AddChild(new Skill_00970201_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970201_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;

    }

    /// <summary>
    /// The active action runs after a 2.0 delay and the end action, with the level, after 1.0 more,
    /// 3.0 in delay values.
    /// </summary>
    private static Behavior S00970202(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(2.0f))
                   .AddChild(new CounterDecorator(new Skill_00970202_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(1.0f))
                   .AddChild(new Skill_00970202_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970202_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.5 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970301(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.5f)).AddChild(new Skill_00970301_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00970301_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970401(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00970401_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00970401_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// Start, a 0.5 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970402(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.5f)).AddChild(new Skill_00970402_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00970402_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// Start, a 1.0 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970403(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.0f)).AddChild(new Skill_00970403_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00970403_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }
    /// <summary>
    /// Same timings as S00900902, 0.42 then 1.08, with the level on the end action.
    /// </summary>
    private static Behavior S00970501(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.42f))
                    .AddChild(new CounterDecorator(new Skill_00970501_ActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(1.08f))
                    .AddChild(new Skill_00970501_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970501_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.5, then end with the level.
    /// </summary>
    private static Behavior S00970502(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.5f)).
                  AddChild(new Skill_00970502_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970502_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.5 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970503(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.5f))
                 .AddChild(new Skill_00970503_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970503_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// The active action, with the level, runs after 0.8 and the end action after 0.3 more.
    /// </summary>
    private static Behavior S00970601(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.8f))
                    .AddChild(new CounterDecorator(new Skill_00970601_ActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.3f))
                    .AddChild(new Skill_00970601_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00970601_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 0.9 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970602(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(0.9f))
                  .AddChild(new Skill_00970602_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970602_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Start, a 1.5 delay, then the end action with the level.
    /// </summary>
    private static Behavior S00970603(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new DelayCondition(1.5f))
                 .AddChild(new Skill_00970603_EndAction(skillLevel));

        frontLevel.AddChild(new CounterDecorator(new Skill_00970603_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Same numbers as S00901201, with its own action classes; the level again reaches only the
    /// keep and pre-end actions.
    /// </summary>
    private static Behavior S00970701(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(),
                 backLevel_3 = new Sequence(), backLevel_4 = new Sequence(),
                 backLevel_5 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(0.6f))
                   .AddChild(new CounterDecorator(new Skill_00970701_PreActiveAction(), 1));

        backLevel_2.AddChild(new DelayCondition(0.1f))
                    .AddChild(new CounterDecorator(new Skill_00970701_ActiveAction(), 1));

        //实际时间为 0.095*14=1.33
        backLevel_3.AddChild(new DelayCondition(0.08f))
                    .AddChild(new CounterDecorator(new Sequence().
                                 AddChild(new TimerCondition(0.095f)).
                                 AddChild(new Skill_00970701_KeepAction(skillLevel)), 14));

        backLevel_4.AddChild(new DelayCondition(0.7f))
                    .AddChild(new CounterDecorator(new Skill_00970701_PreEndAction(skillLevel), 1));

        backLevel_5.AddChild(new DelayCondition(0.45f))
                    .AddChild(new Skill_00970701_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00970701_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3)
                  .AddChild(backLevel_4)
                  .AddChild(backLevel_5);

        return frontLevel;
    }

    /// <summary>
    /// Same layout as S00901202: the active action with the level after 1.0, then the end action
    /// after 0.5.
    /// </summary>
    private static Behavior S00970702(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(1.0f))
                   .AddChild(new CounterDecorator(new Skill_00970702_ActiveAction(skillLevel), 1));

        backLevel_2.AddChild(new DelayCondition(0.5f))
                   .AddChild(new Skill_00970702_EndAction());

        frontLevel.AddChild(new CounterDecorator(new Skill_00970702_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2);

        return frontLevel;
    }

    /// <summary>
    /// Here the count-1 counter wraps the whole backLevel_1 sequence, 1.0 delay included, instead
    /// of only the active action as in the other builders. The active action gets the level, and
    /// the end action follows after a 1.5 delay.
    /// </summary>
    private static Behavior S00970703(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence();

        backLevel_1.AddChild(new DelayCondition(1.0f))
                    .AddChild(new Skill_00970703_ActiveAction(skillLevel));

        backLevel_2.AddChild(new DelayCondition(1.5f))
                    .AddChild(new Skill_00970703_EndAction());

        // Because the counter is around backLevel_1 itself, taking it off would leave the active
        // action bare inside that sequence, unlike every other one-off action in this class.
        frontLevel.AddChild(new CounterDecorator(new Skill_00970703_StartAction(), 1))
                  .AddChild(new CounterDecorator(backLevel_1, 1))
                  .AddChild(backLevel_2);

        return frontLevel;
    }
    /// <summary>
    /// Charge-and-release skill with no DelayCondition and no turn toward the target. It has five
    /// rounds, each a counter of count 2 around a 0.5 timer and the keep action (2 × 0.5 = 1.0 in
    /// timer values), followed by an active action with the level in a count-1 counter.
    /// </summary>
    private static Behavior S00970801(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel_1 = new Sequence(), backLevel_2 = new Sequence(), backLevel_3 = new Sequence(),
                 backLevel_4 = new Sequence(), backLevel_5 = new Sequence(), backLevel_6 = new Sequence(),
                 backLevel_7 = new Sequence(), backLevel_8 = new Sequence(), backLevel_9 = new Sequence(), backLevel_10 = new Sequence();

        //蓄力
        backLevel_1.AddChild(new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.5f))
            .AddChild(new Skill_00970801_KeepAction()),
          2));

        // Each release creates a new active action object with the level. Five are built per cast,
        // so whatever that action applies is applied by five separate nodes.
        backLevel_2.AddChild(new CounterDecorator(new Skill_00970801_ActiveAction(skillLevel),1));

        backLevel_3.AddChild(new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.5f))
            .AddChild(new Skill_00970801_KeepAction()),
          2));

        backLevel_4.AddChild(new CounterDecorator(new Skill_00970801_ActiveAction(skillLevel), 1));

        backLevel_5.AddChild(new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.5f))
            .AddChild(new Skill_00970801_KeepAction()),
          2));

        backLevel_6.AddChild(new CounterDecorator(new Skill_00970801_ActiveAction(skillLevel), 1));

        backLevel_7.AddChild(new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.5f))
            .AddChild(new Skill_00970801_KeepAction()),
          2));

        backLevel_8.AddChild(new CounterDecorator(new Skill_00970801_ActiveAction(skillLevel), 1));

        backLevel_9.AddChild(new CounterDecorator(
            new Sequence().AddChild(new TimerCondition(0.5f))
            .AddChild(new Skill_00970801_KeepAction()),
          2));

        backLevel_10.AddChild(new CounterDecorator(new Skill_00970801_ActiveAction(skillLevel), 1));

        // The end action here is wrapped in a count-1 counter, unlike the bare end actions of the
        // other builders.
        Sequence backLevel_last = new Sequence();
        backLevel_last.AddChild(new CounterDecorator(new Skill_00970801_EndAction(), 1));

        // Twelve children in order: start, five charge/release pairs, then the end sequence. The
        // pairs must keep alternating as listed so each charge phase comes before its release.
        frontLevel.AddChild(new CounterDecorator(new Skill_00970801_StartAction(), 1))
                  .AddChild(backLevel_1)
                  .AddChild(backLevel_2)
                  .AddChild(backLevel_3)
                  .AddChild(backLevel_4)
                  .AddChild(backLevel_5)
                  .AddChild(backLevel_6)
                  .AddChild(backLevel_7)
                  .AddChild(backLevel_8)
                  .AddChild(backLevel_9)
                  .AddChild(backLevel_10)
                  .AddChild(backLevel_last);

        return frontLevel;
    }

    /// <summary>
    /// skillLevel is not used: the end action is built without it, so the tree is the same at every
    /// level.
    /// </summary>
    private static Behavior S00970802(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.0f)).
                  AddChild(new Skill_00970802_EndAction());
        frontLevel.AddChild(new CounterDecorator(new Skill_00970802_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }

    /// <summary>
    /// Face the target, wait 1.0, then end with the level. The timing matches S00970802, but here
    /// the level reaches the end action.
    /// </summary>
    private static Behavior S00970803(int skillLevel)
    {
        Sequence frontLevel = new Sequence();
        Sequence backLevel = new Sequence();

        backLevel.AddChild(new FaceTargetEnemyAction()).
                  AddChild(new DelayCondition(1.0f)).
                  AddChild(new Skill_00970803_EndAction(skillLevel));
        frontLevel.AddChild(new CounterDecorator(new Skill_00970803_StartAction(), 1))
                  .AddChild(backLevel);

        return frontLevel;
    }


    /// <summary>
    /// 当前环境是否满足技能施放条件
    /// </summary>
    /// <param name="skillID">技能ID</param>
    /// <param name="arena">场景</param>
    /// <param name="casterTeamID">施放者的team ID</param>
    public static bool EnvironmentMeetCastingRequire(string skillID,Arena arena,int casterTeamID)
    {
        // Same null rule as GetSkillBehavior: a null skillID makes ContainsKey throw instead of
        // returning false.
        if (m_crDelegateDic.ContainsKey(skillID))
        {
            // The registered check gets the arena and the caster's team ID unchanged; its result
            // is returned as is.
            return m_crDelegateDic[skillID](arena,casterTeamID);
        }
        // IDs with no registered check are treated as castable, including IDs that have no
        // behavior builder at all.
        return true;
    }

    /// <summary>
    /// Passes the caster's team ID straight to the arena's own enemy query. A null arena throws
    /// NullReferenceException here, so callers must supply one whenever the skill ID has a check
    /// registered.
    /// </summary>
    private static bool HasEnemyInArena(Arena arena,int casterTeamID)
    {
        return arena.HasEnemiesInArena(casterTeamID);
    }
}
