// What the level holds beyond a blank tree: the blocks of the stage's layers (the stage shows its sprites on
// them), the arena's ground, the stage's night light that flickers, the pause menu and the score board's rank
// board that start hidden; and the host's battle log, which watches the battle through the game's public API.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void SetupPlay(PlaySceneMage mage)
    {
        Stage stage = mage.m_levelDirector.m_stage;
        foreach (StageLayer layer in new[] { stage.m_layer01, stage.m_layer02_U, stage.m_layer02_B, stage.m_layer03_1, stage.m_layer03_2, stage.m_layer03_3 })
        {
            layer.m_blocks = Children<StageBlock>(layer.gameObject, "Block", 3);
        }
        // The stage's light for the night flickers like a fire.
        GameObject stageLight = mage.m_levelDirector.m_stageLight;
        stageLight.AddComponent<BlinkLight>().m_campLight = stageLight.AddComponent<Light>();
        // The arena's ground lies between the bounds its touches are held to (y -55 to -95).
        mage.m_levelDirector.m_arena.transform.position = new Vector3(0f, -75f, 0f);
        // The pause menu opens on the pause button; the score board's rank board comes after its exp board.
        mage.m_levelDirector.m_arena.m_uiPauseMenu.SetActive(false);
        mage.m_levelDirector.m_arenaScoreBoard.m_scoreBoardBody.m_rankBoard.SetActive(false);
        mage.gameObject.AddComponent<BattleLog>();
    }
}

/// <summary>The host's view of the battle: waves, units joining, skills cast, effects, deaths and the result.</summary>
public class BattleLog : MonoBehaviour
{
    static readonly string[] EffectIDs = { "stun", "poison", "seal", "web", "weaken", "taunt", "fear", "cursed", "frozen", "suddenDeath",
        "berserk", "defence", "feedback", "fireSoul", "invulnerable", "might", "quicken", "regenerate", "wisdom" };

    class Seen
    {
        public bool dead;
        public int played;
        public HashSet<string> effects = new HashSet<string>();
    }

    readonly Dictionary<Unit, Seen> m_units = new Dictionary<Unit, Seen>();
    LevelDirector m_levelDirector;
    string m_wave = string.Empty;
    bool m_result;

    void Awake()
    {
        m_levelDirector = GetComponent<PlaySceneMage>().m_levelDirector;
    }

    void LateUpdate()
    {
        string wave = m_levelDirector.m_waveLabel.gameObject.activeSelf ? m_levelDirector.m_waveLabel.text : string.Empty;
        if (wave != m_wave && wave != string.Empty)
        {
            Debug.Log("[Battle] wave " + wave);
        }
        m_wave = wave;

        foreach (UnitRef unitRef in FindObjectsOfType<UnitRef>())
        {
            Watch(unitRef.ContainUnit, unitRef.GetComponent<tk2dSpriteAnimator>());
        }

        if (!m_result && FindObjectOfType<MissionFailed>() != null)
        {
            m_result = true;
            Debug.Log("[Battle] lost: mission failed");
        }
        if (!m_result && m_levelDirector.m_arenaScoreBoard.m_scoreBoardBody.gameObject.activeSelf)
        {
            m_result = true;
            Debug.Log("[Battle] won: " + m_levelDirector.m_arena.ExpGained() + " exp for " + m_levelDirector.m_arena.GetPlayerUnits().Count + " units, cash " + SLWiz.GetSave().Cash());
        }
    }

    void Watch(Unit unit, tk2dSpriteAnimator body)
    {
        if (unit == null || unit.UnitRoot() == null)
        {
            return;
        }
        Seen seen;
        if (!m_units.TryGetValue(unit, out seen))
        {
            m_units[unit] = seen = new Seen();
            seen.played = body.Played.Count;
            Debug.Log("[Battle] " + Name(unit) + (unit.IsSummoned() ? " is summoned" : " joins") + ": level " + unit.Level()
                + ", HP " + unit.CurrentHP() + ", atk " + unit.Atk() + ", def " + unit.Def());
            m_result = false;
        }
        if (seen.dead)
        {
            return;
        }
        for (; seen.played < body.Played.Count; seen.played++)
        {
            if (body.Played[seen.played].StartsWith("Skill"))
            {
                Debug.Log("[Battle] " + Name(unit) + " casts a skill (" + body.Played[seen.played] + ")");
            }
        }
        foreach (string effect in EffectIDs)
        {
            if (unit.HasEffect(effect) && seen.effects.Add(effect))
            {
                Debug.Log("[Battle] " + Name(unit) + " gets " + effect);
            }
            else if (!unit.HasEffect(effect) && seen.effects.Remove(effect))
            {
                Debug.Log("[Battle] " + Name(unit) + "'s " + effect + " ends");
            }
        }
        if (unit.CurrentHP() <= 0)
        {
            seen.dead = true;
            Debug.Log("[Battle] " + Name(unit) + " falls");
        }
    }

    static string Name(Unit unit)
    {
        string name = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, unit.CharacterID() + "_name");
        return (unit.TeamType() == Arena.TeamType.Player ? "player " : "enemy ") + unit.CharacterID() + " " + name;
    }
}
