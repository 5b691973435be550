/*
 * Runs a two-team battle. It keeps every unit in one flat list and also in one list per team. Each
 * Run call steps the units, and units call the many query methods here to pick targets and allies.
 * A caller moves through the phases in order: add units, call MarchAllUnit to slide enemies in,
 * call Fight, then call FormUpPlayerUnit or AssemblePlayerUnit and ExitOnePlayerUnit, while Run
 * detects when each phase ends and fires the registered delegate. Deaths come back through
 * OnUnitDead, which removes the unit from its team, drops coins, equipment and experience, and
 * schedules a fade and a final cleanup through two timed queues. Update and FixedUpdate turn mouse
 * input into pause toggles, commands for manual units, and loot pickups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Arena : MonoBehaviour
{
    /// <summary>
    /// Values double as indexes into m_teamUnits: Player is 0 and Enemy is 1. Ally is an alias
    /// equal to Player, so it selects the same list.
    /// </summary>
    public enum TeamType
    {
        Player,
        Enemy,
        Ally = Player,
    }
    
	/// <summary>
	/// ChangeSpeed toggles between these. Normal uses NORMAL_SPEED and Fast uses FAST_SPEED as
	/// TheStar's default time scale.
	/// </summary>
	public enum SpeedType
	{
		Normal,
		Fast,
	}

	/// <summary>
	/// Values index GLOBAL_ANIMATION_NAME, so this order must match that array: Quake plays its
	/// first clip and Shake its second.
	/// </summary>
	public enum GlobalAni
	{
		Quake,
		Shake,
	}

    public delegate void MatchFinishDelegate();
    public delegate void FightResultDelegate(bool playerWin);
    /// <summary>
    /// Fired by Run once, when the enemy march has covered its full distance. Set through
    /// SetMarchFinishDelegate.
    /// </summary>
    private MatchFinishDelegate m_marchFinishDelegate;
    /// <summary>
    /// Run calls this with true when the enemy team is empty and with false when the player team is
    /// empty. In both cases the fade-out queue must also be empty. Run calls it directly, so it
    /// must be set before Fight.
    /// </summary>
    private FightResultDelegate m_fightResultDelegate;

    public delegate void FormUpFinishDelegate();
    /// <summary>
    /// Run calls this directly once every player unit reports ReadyToMarch after FormUpPlayerUnit,
    /// so it must be set before form-up starts.
    /// </summary>
    private FormUpFinishDelegate m_formUpFinishDelegate;

    public delegate void AssembleFinishDelegate();
    /// <summary>
    /// Run calls this directly once every player unit reports AssembleDone after
    /// AssemblePlayerUnit, so it must be set before assembly starts.
    /// </summary>
    private AssembleFinishDelegate m_assembleFinishDelegate;

    /// <summary>
    /// Signature of OnUnitDead, which is handed to every Unit at construction. team is the integer
    /// index of the dead unit's team list.
    /// </summary>
    public delegate void UnitDeadDelegate(int team, Unit unit);

    /// <summary>
    /// Enemy slide speed in arena units per unit of deltaTime during a march. With the default
    /// distance of 180, the march lasts about 180 / 55.12 ≈ 3.27 seconds.
    /// </summary>
    private const float MARCHING_SPEED = 55.123455f;
    /// <summary>
    /// Seconds from a death to the fade-out for units without a death particle, and also from the
    /// fade-out to the final cleanup.
    /// </summary>
    private const float ERASE_DURATION = 0.5f;

    public UIArenaTeamList m_uiTeamList;
    public UIActionButtonSet m_uiActionButtonSet;
    public UIArenaLootDisplay m_lootDisplay;

	public UnityEngine.GameObject m_pauseButton;
	public UnityEngine.GameObject m_uiPauseMenu;
	public tk2dSprite m_spdChangeBtnSprite;
    public UILabel m_accumulateTimeLabel;
	public Camera m_rayCastCam;

    /// <summary>
    /// Clip names played by PlayArenaGlobalAni, indexed by the GlobalAni value.
    /// </summary>
    private string[] GLOBAL_ANIMATION_NAME = {"arenaQuake","arenaShock"};
    
    /// <summary>
    /// Layer that spawned coins, equipment and experience pickups attach to. TriggerAllLoots
    /// forwards to it.
    /// </summary>
    public StageLayer m_coinAttachLayer;
    
	public LevelDirector m_levelDirector;
    
    /// <summary>
    /// Per-team unit lists indexed by TeamType. Awake creates exactly two. OnUnitDead removes units
    /// at death, so these hold only living units, while summons join them only on the next Run.
    /// </summary>
    private List<List<Unit>> m_teamUnits = new List<List<Unit>>();

    /// <summary>
    /// Every unit that Run steps, from both teams. A dead unit stays here, and keeps being run,
    /// until it reaches m_deadUnits and a later Run removes it.
    /// </summary>
    private List<Unit> m_unitList= new List<Unit>();
	
	private SpeedType m_currentSpeedType;
	
    /// <summary>
    /// Twelve slots per team in a four-by-three grid. The rows sit at y = 20, 0 and -20, and the
    /// columns step 35 units away from the centre. Player slots use negative x and enemy slots the
    /// mirrored positive x. The index is the position argument of the Add methods, so position 4 is
    /// (-60, 0) for the player and (60, 0) for an enemy.
    /// </summary>
    private Vector2[][] m_teamFormationSlots = 
    {
        new Vector2[]
        {
            new Vector2(-25, 20), new Vector2(-25, 0), new Vector2(-25, -20),
            new Vector2(-60, 20), new Vector2(-60, 0), new Vector2(-60, -20),
            new Vector2(-95, 20),new Vector2(-95, 0), new Vector2(-95, -20),
            new Vector2(-130, 20),new Vector2(-130, 0), new Vector2(-130, -20)
        },
        
        new Vector2[]
        {
            new Vector2(25, 20), new Vector2(25, 0), new Vector2(25, -20),
            new Vector2(60, 20), new Vector2(60, 0), new Vector2(60, -20),
            new Vector2(95, 20),new Vector2(95, 0), new Vector2(95, -20),
            new Vector2(130, 20),new Vector2(130, 0), new Vector2(130, -20)
        },
    };
    
    /// <summary>
    /// Assembly targets indexed by the current player team size. Row n holds n points 50 apart,
    /// centred on x = 0. With three units AssemblePlayerUnit reads row 3 and sends them to x = 50,
    /// 0 and -50. Rows exist only for sizes 0 to 5.
    /// </summary>
    private Vector2[][] m_assemblePositions =
    {
        new Vector2[]
        {
        },

		new Vector2[]
        {
			new Vector2(0, 0),
        },

        new Vector2[]
        {
			new Vector2(25, 0), new Vector2( -25, 0),
        },

        new Vector2[]
        {
			new Vector2(50, 0), new Vector2(0, 0),
			new Vector2(-50, 0),
        },

        new Vector2[]
        {
			new Vector2(75, 0), new Vector2(25, 0),
			new Vector2(-25, 0), new Vector2(-75, 0),
        },

        new Vector2[]
        {
			new Vector2(100, 0), new Vector2(50, 0),
			new Vector2(0, 0), new Vector2(-50, 0),
			new Vector2(-100, 0),
        },
    };

    /// <summary>
    /// Extra x offset given to enemies at spawn, and also the full distance MarchAllUnit slides
    /// them left. The two must match for enemies to finish exactly on their formation slots.
    /// </summary>
    private float m_marchingDistanceSetting = 180f;
    /// <summary>
    /// Phase flags read by Run. Each is set by the method that starts its phase and cleared by Run
    /// when the phase ends, or by CleanUp.
    /// </summary>
    private bool m_fighting = false;
    private bool m_marchingAllUnit = false;
    private bool m_formingUp = false;
    private bool m_assemblingPlayerUnit = false;
    /// <summary>
    /// Distance the enemies still have to slide. It counts down in Run and is set to exactly 0 on
    /// the final step.
    /// </summary>
    private float m_remainMarchingDistance = 0f;

    private Unit m_currentSelectingUnit = null;

    /// <summary>
    /// Index of the next player unit that ExitOnePlayerUnit will send out. CleanUp resets it to 0.
    /// </summary>
    private int m_currentExitUnit = 0;
    /// <summary>
    /// Sum of all values passed to AccumGainedExp, read through ExpGained.
    /// </summary>
    private int m_expGained = 0;

	/// <summary>
	/// Save data handed in by StartBattle. OnUnitDead, the achievement checks in Run, AddPlayerUnit
	/// and player summons all read it, so StartBattle has to come first.
	/// </summary>
	private SaveTrunk m_stRef = null;

	private SectionData.Mode m_mode;
    
    /// <summary>
    /// Units that have died but not yet started fading. Each death enqueues one unit here and
    /// schedules one FadeOutOneUnitFromFadeOutQueue call, which dequeues one. Run also waits for
    /// this queue to empty before it reports a fight result.
    /// </summary>
    private Queue<Unit> m_fadeOutUnits = new Queue<Unit>();
    /// <summary>
    /// Units that have faded and await final cleanup. Run removes any unit found here from
    /// m_unitList, and TrashOneUnitFromDeadUnitQueue dequeues them one per timer.
    /// </summary>
    private Queue<Unit> m_deadUnits = new Queue<Unit>();

    /// <summary>
    /// Units created by SummonUnit. Run merges them into the main and team lists only after
    /// stepping existing units, so summons made during a unit's Run never modify a list that is
    /// being iterated.
    /// </summary>
    private List<Unit> m_summonedUnits = new List<Unit>();

    /// <summary>
    /// Half-width and half-height of the playable area in arena-local units. The random point
    /// helpers, IsPointLegal, coin x clamping and GetMaxAttackRangeXToUnit all use them.
    /// </summary>
    private float m_horizontalExtend = 150f;
    private float m_verticalExtend = 20f;
    
	private bool m_inBattle = false;

	/// <summary>
	/// World-space box used by WorldToLegalArenaLocalPoint to clamp taps. TOP_BOUND (-55) is the
	/// upper y limit and BOTTOM_BOUND (-95) the lower one.
	/// </summary>
	private float TOP_BOUND = -55f;
	private float BOTTOM_BOUND = -95f;
	private float LEFT_BOUND = -150f;
	private float RIGHT_BOUND = 150f;

	/// <summary>
	/// Time of the last Escape release that did not toggle pause. A second release within 0.5
	/// seconds of it toggles pause.
	/// </summary>
	protected float m_lastEscPressTime;
	
	/// <summary>
	/// Copied into each unit at creation, so it must be set before units are added to take effect.
	/// </summary>
	private bool m_useEmo;
	
	/// <summary>
	/// Time scales that ChangeSpeed and SwitchBackToNormalSpeed pass to
	/// TheStar.SetDefaultTimeScale.
	/// </summary>
	private float NORMAL_SPEED = 1f;
	private float FAST_SPEED = 1.5f;

	/// <summary>
	/// Set by a press on the arena's own collider and cleared on the next release. Together with
	/// m_touchDownPoint it tells a tap from a drag.
	/// </summary>
	private bool m_isTouchDown = false;
	private Vector3 m_touchDownPoint = Vector3.zero;
	/// <summary>
	/// Largest world distance between press and release that still counts as a move tap. A longer
	/// drag issues no command.
	/// </summary>
	private float LimitTouchMoveDistanceToCommandMove = 10;
	/// <summary>
	/// Builds the two team lists in TeamType order, so index 0 is Player and index 1 is Enemy.
	/// Every query method relies on that. Also starts the Escape timer at the current time.
	/// </summary>
	private void Awake()
    {
        m_teamUnits.Add(new List<Unit>());
        m_teamUnits.Add(new List<Unit>());

		m_lastEscPressTime = Time.time;
    }
	
	private void Update()
	{
		// All input here is ignored outside the StartBattle to EndBattle window.
		if(m_inBattle){
			// single down esc key make no sense
			// only a double esc press toggles pause
			if(Input.GetKeyUp(KeyCode.Escape)){
				float curTime = Time.time;
				// The timestamp is not refreshed when pause toggles, so a third release still
				// within 0.5 seconds of the stored time toggles again.
				if(curTime - m_lastEscPressTime <= 0.5f){
					
					if(!IsPausing()){
						// enter pause mode
						PauseGame();
					}else{
						// enter normal mode
						ResumeGame();
					}
					
				}else{
					// A release that is too late only restarts the window; it does not toggle.
					m_lastEscPressTime = Time.time;
				}
			}
			
			// Unit and ground taps are handled only while a fight is running.
			if(m_fighting){
				if(Input.GetMouseButtonDown(0)){
					if(!m_isTouchDown){
						// Only the first entry of the hit array is checked. A press counts only if
						// that collider carries this Arena component; presses that start elsewhere
						// are not recorded.
						Ray r = m_rayCastCam.ScreenPointToRay(Input.mousePosition);
						RaycastHit[] hitInfo = Physics.RaycastAll(r);
						if(hitInfo.Length > 0){
							Arena ar = hitInfo[0].collider.GetComponent<Arena>();
							if(ar != null){
								m_isTouchDown = true;
								m_touchDownPoint = hitInfo[0].point;
							}
						}
					}
				}else
				if(Input.GetMouseButtonUp(0)){
					// On release the ray is cast again. Tapping a unit is handled first; a ground
					// move is considered only when no unit was hit.
					Ray r = m_rayCastCam.ScreenPointToRay(Input.mousePosition);
					RaycastHit[] hitInfo = Physics.RaycastAll(r);
					if(hitInfo != null){
						bool anyUnitRefColliderHit = false;
						// Stops at the first hit with a UnitRef. If that ref holds a unit and the
						// UI-selected unit uses manual tactics, every player unit, not only the
						// selected one, is ordered to attack the tapped unit.
						foreach(RaycastHit rh in hitInfo){
							UnitRef ur = rh.collider.GetComponent<UnitRef>();
							
							if(ur != null){
							    if(ur.ContainUnit != null){
									Unit unit = m_uiTeamList.CurrentSelectingUnit();
									if(unit != null && unit.TacticType() == UnitDefine.UnitTacticType.Manual){
										foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Player]){
											u.CommandAttackTarget(ur.ContainUnit);
										}
									}
	
									anyUnitRefColliderHit = true;
								}
								break;
								
							}
						}

						
						// Ground path: this runs only when the first hit is the arena's collider
						// and a press was recorded on it.
						if(!anyUnitRefColliderHit){
							if(hitInfo.Length > 0){
								Arena ar = hitInfo[0].collider.GetComponent<Arena>();
								if(ar != null){
									if(m_isTouchDown){
										m_isTouchDown = false;
										float distance = Vector3.Distance(hitInfo[0].point, m_touchDownPoint);
										// A release farther than
										// LimitTouchMoveDistanceToCommandMove from the press is a
										// drag and returns early. The flag was already cleared
										// just above, so it is not left set.
										if(distance > LimitTouchMoveDistanceToCommandMove){
											return;
										}
										
										Unit unit = m_uiTeamList.CurrentSelectingUnit();
										if(unit != null && unit.TacticType() == UnitDefine.UnitTacticType.Manual){
											// The tapped world point is clamped into the legal box
											// and converted to arena-local before the move
											// command. The marker particle converts it back to
											// world space.
											Vector2 movePoint = WorldToLegalArenaLocalPoint(hitInfo[0].point);
											unit.CommandMoveToPoint(movePoint);
											
											ParticleKeeper.ShowParticle(ResourcePath.TargetGroundObjectName, ArenaLocalToWorldPoint(movePoint));
										}
									}
								}
							}
						}
					}
					// Reached on every release that does not return early, including taps on units
					// or on nothing.
					m_isTouchDown = false;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Must run before units are added or Run checks results, because it stores the save data. It
	/// shows the pause and speed buttons and shows the elapsed-time label only in Advance mode.
	/// </summary>
	public void StartBattle(SaveTrunk st, SectionData.Mode mode)
	{
        m_lootDisplay.SetCashValue(st.Cash());
        
        m_pauseButton.SetActive(true);
        m_spdChangeBtnSprite.gameObject.SetActive(true);
        
		m_stRef = st;
		m_mode = mode;
		m_inBattle = true;

		if(m_mode == SectionData.Mode.Advance){
            m_accumulateTimeLabel.gameObject.SetActive(true);
		}else{
            m_accumulateTimeLabel.gameObject.SetActive(false);
		}
    }
    
    /// <summary>
    /// Only stops the input handling in Update; units, lists and phase flags are left as they are.
    /// </summary>
    public void EndBattle()
    {
        m_inBattle = false;
    }
	
	/// <summary>
	/// Picks up loot while the button is held. Each physics step casts a ray and triggers the first
	/// coin, experience or equipment trigger in hit order, then stops. This runs whether or not a
	/// battle is active.
	/// </summary>
	private void FixedUpdate()
	{
		if(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)){
			Ray r = m_rayCastCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hitInfo = Physics.RaycastAll(r);
			// On the release step the ray is cast, but nothing is triggered, because this check
			// needs the button still held.
			if(Input.GetMouseButton(0))
			if(hitInfo != null){
				foreach(RaycastHit rh in hitInfo){
					CoinTrigger coinTrigger = rh.collider.GetComponent<CoinTrigger>();
					if(coinTrigger != null){
						// The trigger sits on a child object; the loot script is looked up on its
						// parent.
						Coin coin = coinTrigger.transform.parent.GetComponent<Coin>();
						coin.OnTrigger();
						break;
					}
					LootExpTrigger lootExpTrigger = rh.collider.GetComponent<LootExpTrigger>();
					if(lootExpTrigger != null){
						LootExp lootExp = lootExpTrigger.transform.parent.GetComponent<LootExp>();
						lootExp.OnTrigger();
						break;
					}
					LootEqTrigger lootEqTrigger = rh.collider.GetComponent<LootEqTrigger>();
					if(lootEqTrigger != null){
						LootEq lootEq = lootEqTrigger.transform.parent.GetComponent<LootEq>();
						lootEq.OnTrigger();
						break;
					}
				}
			}
		}
	}
    
    
    /// <summary>
    /// Each setter replaces any earlier delegate rather than adding to it.
    /// </summary>
    public void SetMarchFinishDelegate(MatchFinishDelegate marchFinishDelegate)
    {
        m_marchFinishDelegate = marchFinishDelegate;
    }
    
    public void SetArenaResultDelegate(FightResultDelegate fightResultDelegate)
    {
        m_fightResultDelegate = fightResultDelegate;
    }
    
    public void SetFormUpFinishDelegate(FormUpFinishDelegate formUpFinishDelegate)
    {
        m_formUpFinishDelegate = formUpFinishDelegate;
    }

	public void SetAssembleFinishDelegate(AssembleFinishDelegate assembleFinishDelegate)
	{
		m_assembleFinishDelegate = assembleFinishDelegate;
	}
	
	/// <summary>
	/// Affects only units created after the call, since the value is passed at construction.
	/// </summary>
	public void SetUseEmo(bool useEmo)
	{
		m_useEmo = useEmo;
	}

    /// <summary>
    /// Order matters. It steps units, merges summons, prunes dead units, advances the march, checks
    /// for a fight result, refreshes aggro marks, then checks whether form-up or assembly has
    /// finished. Summons are merged after stepping so the lists are not changed mid-iteration.
    /// </summary>
    public void Run(float deltaTime)
    {
        foreach(Unit u in m_unitList){
            u.Run(deltaTime);
        }
        
        foreach(Unit u in m_summonedUnits){
            // Facing is the team index cast to UnitFacing, and summons switch to default AI
            // immediately, even outside a fight.
            u.SetUnitFacing((UnitDefine.UnitFacing)u.TeamType());
            m_unitList.Add(u);
            m_teamUnits[(int)u.TeamType()].Add(u);
            u.SwitchToDefaultAI();
        }
        m_summonedUnits.Clear();
        
        // m_deadUnits is only read here. Units leave that queue in TrashOneUnitFromDeadUnitQueue.
        foreach(Unit u in m_deadUnits){
            if(m_unitList.Contains(u)){
                m_unitList.Remove(u);
            }
        }
        
        if(m_marchingAllUnit){
            // For example, deltaTime 0.02 shifts about 1.10 units. When the step would use up the
            // remaining distance or more, the else branch moves only what is left, so the total
            // shift equals m_marchingDistanceSetting exactly.
            double shift = deltaTime*MARCHING_SPEED;
            if(m_remainMarchingDistance - shift > 0){
                // Only enemies move. Player units just play the Move animation in place.
                foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Enemy]){
                    u.ShiftOffset((float)-shift);
                }
                
                m_remainMarchingDistance -= (float)shift;
            }else{
                foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Enemy]){
                    u.ShiftOffset(-m_remainMarchingDistance);
                }
                m_remainMarchingDistance = 0;
                m_marchingAllUnit = false;
                
                if(m_marchFinishDelegate != null){
                    m_marchFinishDelegate();
                }
            }
        }
        
        if(m_fighting){
            // The player loss is checked first, so if both teams empty in the same frame the
            // result is a loss. Only the loss branch hides the elapsed-time label. Requiring an
            // empty fade-out queue lets the last death start fading before the result fires.
            if(m_teamUnits[(int)Arena.TeamType.Player].Count == 0 && m_fadeOutUnits.Count == 0){
				m_accumulateTimeLabel.gameObject.SetActive(false);
                m_fighting = false;
                m_fightResultDelegate(false);
            }else if(m_teamUnits[(int)Arena.TeamType.Enemy].Count == 0 && m_fadeOutUnits.Count == 0){
                m_fighting = false;
                m_fightResultDelegate(true);
            }
            
            // Time accumulates in every frame this block runs, including the frame the result
            // fires.
            BattleStatistic.AccumuTime(deltaTime);
            
            if(m_accumulateTimeLabel != null){
                // For example, 125.7 total seconds gives min 2 and sec 5, shown as "2:05".
                int min = (int)BattleStatistic.GetTotalAccumulateTime() / 60;
                int sec = (int)BattleStatistic.GetTotalAccumulateTime() % 60;
                m_accumulateTimeLabel.text = min.ToString() + ":" + sec.ToString("00");
            }
        }

        // determin if unit get attack, if so show aggromark
        foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Player]){
            // A player unit shows the mark whenever at least one enemy currently targets it, and
            // the mark is cleared otherwise.
            bool showAggro = false;
            foreach(Unit eu in m_teamUnits[(int)Arena.TeamType.Enemy]){
                if(eu.TargetUnit() == u){
                    showAggro = true;
                    break;
                }
            }
            if(showAggro){
                u.ShowAggroMark(true);
            }else{
                u.ShowAggroMark(false);
            }
        }
        
        
        if(m_formingUp){
            bool allUnitReady = true;
            // With an empty player team the loop finds no unready unit, so completion fires at
            // once.
            for(int i=0; i<m_teamUnits[(int)Arena.TeamType.Player].Count; i++){
                if(!m_teamUnits[(int)Arena.TeamType.Player][i].ReadyToMarch()){
                    allUnitReady = false;
                    break;
                }
            }
            
            if(allUnitReady){
                m_formingUp = false;
                m_formUpFinishDelegate();
            }
        }

		if(m_assemblingPlayerUnit){
			bool allUnitReady = true;
			for(int i=0; i<m_teamUnits[(int)Arena.TeamType.Player].Count; i++){
				if(!m_teamUnits[(int)Arena.TeamType.Player][i].AssembleDone()){
					allUnitReady = false;
					break;
				}
			}

			if(allUnitReady){
				m_assemblingPlayerUnit = false;
                m_assembleFinishDelegate();

				// Awarded once, when assembly finishes with a single player unit at or below 20
				// percent health. It is saved immediately.
				if(!m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.EndangerUnit]){
					if(m_teamUnits[(int)Arena.TeamType.Player].Count == 1){
						if(m_teamUnits[(int)Arena.TeamType.Player][0].HealthRate() <= 0.2f){
							m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.EndangerUnit] = true;
							m_stRef.SaveEarnedAchievement();
							
							Notify.ShowAchievement((int)AriesGame.Achievement.EndangerUnit);
						}
					}
				}

				// Awarded when four player units are on the field and the save counts at least
				// four semi-auto plus manual members.
				if(!m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.NotAlone] &&
				   m_teamUnits[(int)Arena.TeamType.Player].Count == 4 && 
				   m_stRef.CurrentSemiAutoMemberCount() + m_stRef.CurrentManualMemberCount() >= 4){

					m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.NotAlone] = true;
					m_stRef.SaveEarnedAchievement();
					
					Notify.ShowAchievement((int)AriesGame.Achievement.NotAlone);
				}
			}
		}
	}
    
    private bool HasUnitCasting()
    {
        foreach(Unit u in m_unitList){
            if(u.IsCasting()){
                return true;
            }
        }
            
        return false;
    }
    
    /// <summary>
    /// A position outside 0 to 11 is dropped without a log, while a bad unit ID or level logs an
    /// error. UI wiring uses the order of addition (team count minus one), not the formation
    /// position, so the Nth unit added takes the Nth team-list entry and action button set. An
    /// empty weapon, armor or trinket ID means no item.
    /// </summary>
    public void AddPlayerUnit(string unitID, int level, int position, UnitDefine.UnitTacticType tactics,
	                            int techLevel, int spellLevel,
	                            string weaponID, string weaponAdditionID, 
	                            string armorID, string armorAdditionID, 
	                            string trinketID, string trinketAdditionID,
                                int formationType)
    {
        UnitData ud = Hermes.GetUnitData(unitID);

        if(position < m_teamFormationSlots[(int)Arena.TeamType.Player].Length && position >= 0){
            if(ud != null){
                if(ud.m_unitLevelDataList.Count > level && level >= 0){

                    Weapon weapon = null;
                    if(!string.IsNullOrEmpty(weaponID)){
                        weapon = new Weapon(Hermes.GetWeaponData(weaponID), Hermes.GetWeaponAdditionData(weaponAdditionID));
                    }

                    Armor armor = null;
                    if(!string.IsNullOrEmpty(armorID)){
                        armor = new Armor(Hermes.GetArmorData(armorID), Hermes.GetArmorAdditionData(armorAdditionID));
                    }

                    Trinket trinket = null;
                    if(!string.IsNullOrEmpty(trinketID)){
                        trinket = new Trinket(Hermes.GetTrinketData(trinketID), Hermes.GetTrinketAdditionData(trinketAdditionID));
                    }
                    
                    Unit unit = new Unit(Arena.TeamType.Player, unitID, ud, ud.m_unitLevelDataList[level], this, 
                                        m_teamFormationSlots[(int)Arena.TeamType.Player][position], 
                                        OnUnitDead, tactics, techLevel, spellLevel, 
                                        false, weapon, armor, trinket, formationType,
                                        m_useEmo, Color.white);
                    m_unitList.Add(unit);
                    m_teamUnits[(int)Arena.TeamType.Player].Add(unit);
                    
                    unit.SetUIArenaTeamUnit(m_uiTeamList.m_teamUnits[m_teamUnits[(int)Arena.TeamType.Player].Count-1]);
					unit.SetUIActionButtonSet(m_uiActionButtonSet);
					unit.SetUIUnitSkillButtons(m_uiActionButtonSet.m_unitActionButtons[m_teamUnits[(int)Arena.TeamType.Player].Count-1]);
					unit.SetUICombatItemButton(m_uiActionButtonSet.GetUICombatButton(m_teamUnits[(int)Arena.TeamType.Player].Count-1, 0));

					if(m_stRef != null){
						unit.UpdateCombatItemCount(m_stRef.CombatItemCarryCount());
					}

					// Health bar visibility follows the save's setting for player head health
					// bars.
					if(m_stRef.m_showPlayerHeadHealthbarInBattle){
						unit.ShowHealthBar();
					}else{
						unit.HideHealthBar();
					}
                }else{
                    Debug.LogError("Cannot find unit level data: level " + level + " for unit: " + unitID);
                }
            }else{
                Debug.LogError("Cannot find unit ID: " + unitID);                
            }
            
        }
    }
    
    /// <summary>
    /// Enemies spawn m_marchingDistanceSetting to the right of their slot, facing left, and
    /// MarchAllUnit later slides them into place. They use Auto tactics with no gear. When the
    /// stage is not the newest progress and the unit data asks for shadowing, the tint drops to 0.3
    /// grey.
    /// </summary>
    public void AddEnemyUnitAtMarchingDistance(string unitID, int level, int position, bool isNewestProgress)
    {
        UnitData ud = Hermes.GetUnitData(unitID);

        if(position < m_teamFormationSlots[(int)Arena.TeamType.Enemy].Length ){
            if(ud != null){
                
                if(ud.m_unitLevelDataList.Count > level && level >= 0){
                    Color color = Color.white;
                    if(!isNewestProgress && ud.m_shadowedAfterLevelClear){
                        color = new Color(0.3f, 0.3f, 0.3f);
                    }
                    Unit unit = new Unit(Arena.TeamType.Enemy, unitID, ud, ud.m_unitLevelDataList[level], this, 
                                        m_teamFormationSlots[(int)Arena.TeamType.Enemy][position] + 
                                        new Vector2(m_marchingDistanceSetting, 0), 
                                        OnUnitDead, UnitDefine.UnitTacticType.Auto, 0, 0, 
                                        false, null, null, null, 0, m_useEmo ,color);
                    unit.SetUnitFacing(UnitDefine.UnitFacing.Left);
                    m_unitList.Add(unit);
                    m_teamUnits[(int)Arena.TeamType.Enemy].Add(unit);
                }else{
                    Debug.LogError("Cannot find unit level data: level " + level + " for unit: " + unitID);
                }
            }else{
                Debug.LogError("Cannot find unit ID: " + unitID);                
            }
        }else{
            Debug.LogError("Invalid position: " + position);
        }
    }
    
    /// <summary>
    /// Summons appear at a random point inside the arena extents, use Auto tactics and are flagged
    /// as summoned. They wait in m_summonedUnits, outside every team list and query, until the next
    /// Run merges them.
    /// </summary>
    public void SummonUnit(Arena.TeamType teamType, string unitID, int level)
    {
        UnitData ud = Hermes.GetUnitData(unitID);
        
        if(ud != null){
            if(ud.m_unitLevelDataList.Count > level && level >= 0){
                Unit unit = new Unit(teamType, unitID, ud, ud.m_unitLevelDataList[level], this, 
                                RandomPoint2(), OnUnitDead, UnitDefine.UnitTacticType.Auto, 0, 0,
							    true, null, null, null, 0, m_useEmo, Color.white);
                m_summonedUnits.Add(unit);
                
                // Only player summons follow the save's health bar setting; enemy summons keep
                // their default.
                if(teamType == Arena.TeamType.Player){
                    if(m_stRef.m_showPlayerHeadHealthbarInBattle){
                        unit.ShowHealthBar();
                    }else{
                        unit.HideHealthBar();
                    }
                }
            }else{
                Debug.LogError("Cannot find unit level data: level " + level + " for unit: " + unitID);
            }
        }else{
            Debug.LogError("Cannot find unit ID: " + unitID);                
        }
    }
    
    public void ShowTeamList()
    {
        m_uiTeamList.Show();
    }

    /// <summary>
    /// Switches every unit, from both teams, to default AI and enables skill casting. After the
    /// start sound plays, Run begins checking for a fight result.
    /// </summary>
    public void Fight()
    {
        foreach(Unit u in m_unitList){
            u.SwitchToDefaultAI();
            u.SetSkillCastEnable(true);
        }
        
        SoundSpecific ss = Hermes.GetSoundSpecific();
		Ekho.PlaySound(ss.m_startFightSE);
			
        m_fighting = true;
    }

    /// <summary>
    /// Plays the looping Move animation on every unit and starts the slide. Run moves only the
    /// enemies, then stops the slide and fires the march delegate.
    /// </summary>
    public void MarchAllUnit()
    {
        foreach(Unit u in m_unitList){
            u.PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, true);
        }
        m_remainMarchingDistance = m_marchingDistanceSetting;
        m_marchingAllUnit = true;
    }
    
    /// <summary>
    /// Disables skill casting for player units only; their AI is left unchanged.
    /// </summary>
    public void StandBy()
    {
        foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Player]){
            u.SetSkillCastEnable(false);
        }
    }

    /// <summary>
    /// Plays the looping AtkStd animation on every unit of both teams.
    /// </summary>
    public void AtkStdAllUnit()
    {
        foreach(Unit u in m_unitList){
            u.PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkStd, true);
        }
    }
    
    public void ClearAllPlayerDebuff()
    {
        foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Player]){
            u.CleanseAllDebuffEffect();
        }
    }
    /// <summary>
    /// Also clears m_fighting, so Run stops checking for a fight result. Completion arrives when
    /// every player unit reports ReadyToMarch.
    /// </summary>
    public void FormUpPlayerUnit()
    {
        foreach(Unit u in m_teamUnits[(int)Arena.TeamType.Player]){
            u.FormUp();
            u.PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, true);
        }
        m_formingUp = true;
        m_fighting = false;
    }
    
    /// <summary>
    /// Hides the team list and action buttons, then sends each player unit to its point in the row
    /// for the current team size, in list order. Team sizes above five have no row.
    /// </summary>
    public void AssemblePlayerUnit()
    {
        m_uiTeamList.Hide();
		m_uiActionButtonSet.HideAll();

        Vector2[] assemblePositions = m_assemblePositions[m_teamUnits[(int)Arena.TeamType.Player].Count];
                
        for(int i=0; i<m_teamUnits[(int)Arena.TeamType.Player].Count; i++){
            m_teamUnits[(int)Arena.TeamType.Player][i].Assemble(assemblePositions[i]);
        }
        
        m_assemblingPlayerUnit = true;
    }
    
    public void PlayAtkEnd()
    {
        foreach(Unit u in m_unitList){
            u.PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkEnd, true);
        }
    }
    
    /// <summary>
    /// Sends one player unit per call, in list order, and plays the jump sound. Returns false once
    /// every unit has been sent, so a caller can repeat until false.
    /// </summary>
    public bool ExitOnePlayerUnit()
    {
        if(m_currentExitUnit < m_teamUnits[(int)Arena.TeamType.Player].Count){
            m_teamUnits[(int)Arena.TeamType.Player][m_currentExitUnit].Exit();
            m_currentExitUnit++;

 			SoundSpecific ss = Hermes.GetSoundSpecific();
 			Ekho.PlaySound(ss.m_exitJumpSE);
            
            return true;
        }
        
        return false;
    }
    
    public void HideAllUnitHealthBar()
    {
        foreach(Unit u in m_unitList){
            u.HideHealthBar();
        }
    }

	public void HidePauseButton(){
		m_pauseButton.SetActive(false);
	}

	public void HideChangeSpeedButton(){
		m_spdChangeBtnSprite.gameObject.SetActive(false);
	}

	/// <summary>
	/// Does nothing at normal speed. Otherwise it restores the sprite and time scale, keeping the
	/// button consistent with the actual speed.
	/// </summary>
	public void SwitchBackToNormalSpeed(){
		if(m_currentSpeedType == SpeedType.Fast){
			Debug.Log("Switch Back Normal");
			m_currentSpeedType = SpeedType.Normal;
			m_spdChangeBtnSprite.SetSprite("spdNormal");
			TheStar.SetDefaultTimeScale(NORMAL_SPEED);
		}
	}

    /// <summary>
    /// Returns the live team list, not a copy; changes made by callers change the arena.
    /// </summary>
    public List<Unit> GetPlayerUnits()
    {
        return m_teamUnits[(int)Arena.TeamType.Player];
    }
    
    /// <summary>
    /// Clears the phase flags, hides the battle UI, calls CleanUp on every unit in m_unitList, and
    /// empties the main and team lists, leaving the arena ready for new Add calls. The exit counter
    /// is reset too.
    /// </summary>
    public void CleanUp()
    {
        m_fighting = false;
        m_marchingAllUnit = false;
        m_formingUp = false;
        m_assemblingPlayerUnit = false;
		m_uiActionButtonSet.HideAll();
        m_uiTeamList.DropAll();
        foreach(Unit u in m_unitList){
            u.CleanUp();
        }
        
        m_unitList.Clear();
        m_teamUnits[(int)Arena.TeamType.Player].Clear();
        m_teamUnits[(int)Arena.TeamType.Enemy].Clear();
        
        m_uiTeamList.DropAll();
        
        m_currentExitUnit = 0;
    }
    
    public int ExpGained()
    {
        return m_expGained;
    }
    
    /// <summary>
    /// Loops over team indexes 0 to Enemy and skips the getter's own team. It prefers units that
    /// are not crowd-controlled, falls back to crowd-controlled ones, and returns null when no
    /// opposing unit exists.
    /// </summary>
    public Unit GetRandomEnemy(int getterTeamID)
    {
        List<Unit> collection = new List<Unit>();
        List<Unit> ccUnits = new List<Unit>();
        
        for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    if(!u.CrowdControlled()){
                        collection.Add(u);
                    }else{
                        ccUnits.Add(u);
                    }
                }
            }
        }
        
        if(collection.Count > 0){
            return collection[Random.Range(0, collection.Count)];
        }else if(ccUnits.Count > 0){
            return ccUnits[Random.Range(0, ccUnits.Count)];
        }
        
        return null;
    }
    
    /// <summary>
    /// Picks uniformly from the getter's own team, or returns null when that team is empty.
    /// </summary>
    public Unit GetRandomAlly(int getterTeamID)
    {
        List<Unit> collection = new List<Unit>();

        for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getterTeamID == i){
                foreach(Unit u in m_teamUnits[i]){
                    collection.Add(u);
                }
            }
        }

        if(collection.Count > 0){
            return collection[Random.Range(0, collection.Count)];
        }

        return null;
    }
    
    
    /// <summary>
    /// Sorts opposing units into four tiers: free units targeting a non-Assistant, other free
    /// units, crowd-controlled units targeting a non-Assistant, and other crowd-controlled units.
    /// It picks at random from the first non-empty tier. The last branch is reached only when the
    /// first three tiers are empty, so it holds every opposing unit.
    /// </summary>
    public Unit GetDangerousEnemy(Unit getterUnit)
    {
        List<Unit> enemyUnitAttackAlly = new List<Unit>();
        List<Unit> enemyUnitAttackAllyAndCCed = new List<Unit>();
        
		List<Unit> nonAttackAlly = new List<Unit>();
        List<Unit> nonAttackAllyAndCCed = new List<Unit>();
        
        List<Unit> allCollection = new List<Unit>();
        
        for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getterUnit.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    allCollection.Add(u);
                    
                    if(!u.CrowdControlled()){
                        if(u.TargetUnit() != null && u.TargetUnit().UnitRole() != UnitDefine.Role.Assistant){
                            enemyUnitAttackAlly.Add(u);
                        }else{
                            nonAttackAlly.Add(u);
                        }
                    }else{
                        if(u.TargetUnit() != null && u.TargetUnit().UnitRole() != UnitDefine.Role.Assistant){
                            enemyUnitAttackAllyAndCCed.Add(u);
                        }else{
                            nonAttackAllyAndCCed.Add(u);
                        }
                    }
                }
            }
        }
        
        if(allCollection.Count > 0){
            if(enemyUnitAttackAlly.Count > 0){
                return enemyUnitAttackAlly[Random.Range(0, enemyUnitAttackAlly.Count)];
            }else if(nonAttackAlly.Count > 0){
                return nonAttackAlly[Random.Range(0, nonAttackAlly.Count)];
            }else if(enemyUnitAttackAllyAndCCed.Count > 0){
                return enemyUnitAttackAllyAndCCed[Random.Range(0, enemyUnitAttackAllyAndCCed.Count)];
            }else{
                return nonAttackAllyAndCCed[Random.Range(0, nonAttackAllyAndCCed.Count)];
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Uses the same four tiers but fills the result in tier order and list order, with no
    /// randomness, stopping at count. For example, with count 3, two free attackers and five
    /// others, it returns both attackers and the first unit of the next non-empty tier. With fewer
    /// units than count it returns all of them; with no opposing units it returns null.
    /// </summary>
    public List<Unit> GetDangerousEnemies(Unit getterUnit, int count)
    {
        List<Unit> enemyUnitAttackAlly = new List<Unit>();
        List<Unit> enemyUnitAttackAllyAndCCed = new List<Unit>();
        
        List<Unit> nonAttackAlly = new List<Unit>();
        List<Unit> nonAttackAllyAndCCed = new List<Unit>();
        
        List<Unit> allCollection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterUnit.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    allCollection.Add(u);
                    
                    if(!u.CrowdControlled()){
                        if(u.TargetUnit() != null && u.TargetUnit().UnitRole() != UnitDefine.Role.Assistant){
                            enemyUnitAttackAlly.Add(u);
                        }else{
                            nonAttackAlly.Add(u);
                        }
                    }else{
                        if(u.TargetUnit() != null && u.TargetUnit().UnitRole() != UnitDefine.Role.Assistant){
                            enemyUnitAttackAllyAndCCed.Add(u);
                        }else{
                            nonAttackAllyAndCCed.Add(u);
                        }
                    }
                }
            }
        }
        
        List<Unit> ret = new List<Unit>();
        if(allCollection.Count > 0){
            foreach(Unit u in enemyUnitAttackAlly){
                ret.Add(u);
                if(ret.Count == count){
                    return ret;
                }
            }
            
            foreach(Unit u in nonAttackAlly){
                ret.Add(u);
                if(ret.Count == count){
                    return ret;
                }
            }

            foreach(Unit u in enemyUnitAttackAllyAndCCed){
                ret.Add(u);
                if(ret.Count == count){
                    return ret;
                }
            }
            
            foreach(Unit u in nonAttackAllyAndCCed){
                ret.Add(u);
                if(ret.Count == count){
                    return ret;
                }
            }

			return ret;
        }
        
        return null;
    }
    
    /// <summary>
    /// Returns the unit with the lowest EnduranceScore among free opposing units, keeping the
    /// earliest on ties. ccCollection gets every opposing unit, so the fallback compares all of
    /// them.
    /// </summary>
    public Unit GetWeakEnemy(int getterTeamID)
    {
        List<Unit> collection = new List<Unit>();
        List<Unit> ccCollection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    if(!u.CrowdControlled()){
                        collection.Add(u);
                    }
                    
                    ccCollection.Add(u);
                }
            }
        }
        
        if(collection.Count > 0){
            Unit minEnduranceUnit = collection[0];
            foreach(Unit u in collection){
                if(minEnduranceUnit.EnduranceScore() > u.EnduranceScore()){
                    minEnduranceUnit = u;
                }
            }
            return minEnduranceUnit;
        }else if(ccCollection.Count > 0){
            Unit minEnduranceUnit = ccCollection[0];
            foreach(Unit u in ccCollection){
                if(minEnduranceUnit.EnduranceScore() > u.EnduranceScore()){
                    minEnduranceUnit = u;
                }
            }
            return minEnduranceUnit;
        }
        
        return null;
    }
    
    
    /// <summary>
    /// Returns the first casting opposing unit in team and list order, or null.
    /// </summary>
    public Unit GetACastingEnemy(int getterTeamID)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.IsCasting()){
                return u;
            }
        }

        return null;
    }

    /// <summary>
    /// Picks at random among opposing units whose current target is the getter, or returns null.
    /// </summary>
    public Unit GetAEnemyAttackingMe(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getter.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    if(u.TargetUnit() == getter){
                        candidates.Add(u);
                    }
                }
            }
        }
        
        if(candidates.Count > 0){
            return candidates[Random.Range(0, candidates.Count)];
        }
        
        return null;
    }
    
    /// <summary>
    /// Collects every unit tied for the highest HealthRate, free units first and crowd-controlled
    /// units as the fallback, then picks one at random. For rates 0.8, 1.0 and 1.0, one of the two
    /// at 1.0 is chosen.
    /// </summary>
    public Unit GetAHealthEnemy(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        List<Unit> ccCandidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getter.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    if(!u.CrowdControlled()){
                        candidates.Add(u);
                    }else{
                        ccCandidates.Add(u);
                    }
                }
            }
        }
        
        if(candidates.Count > 0){
            List<Unit> maxHealthCandidates = new List<Unit>();
            
            maxHealthCandidates.Add(candidates[0]);
            
            for(int i=1; i<candidates.Count; i++){
                if(candidates[i].HealthRate() == maxHealthCandidates[0].HealthRate()){
                    maxHealthCandidates.Add(candidates[i]);
                }else if(candidates[i].HealthRate() > maxHealthCandidates[0].HealthRate()){
                    maxHealthCandidates.Clear();
                    maxHealthCandidates.Add(candidates[i]);
                }
            }
            
            return maxHealthCandidates[Random.Range(0, maxHealthCandidates.Count)];
        }else if(ccCandidates.Count > 0){
            List<Unit> maxHealthCandidates = new List<Unit>();
            
            maxHealthCandidates.Add(ccCandidates[0]);
            
            for(int i=1; i<ccCandidates.Count; i++){
                if(ccCandidates[i].HealthRate() == maxHealthCandidates[0].HealthRate()){
                    maxHealthCandidates.Add(ccCandidates[i]);
                }else if(ccCandidates[i].HealthRate() > maxHealthCandidates[0].HealthRate()){
                    maxHealthCandidates.Clear();
                    maxHealthCandidates.Add(ccCandidates[i]);
                }
            }
            
            return maxHealthCandidates[Random.Range(0, maxHealthCandidates.Count)];
        }
        
        return null;
    }
    
    /// <summary>
    /// Returns the first opposing unit in team order that has the effect, or null.
    /// </summary>
    public Unit GetAnEnemyWithEffect(Unit getter, string effectID)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getter.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.HasEffect(effectID)){
                return u;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Returns the first summoned opposing unit in team and list order; no random choice is made.
    /// </summary>
    public Unit GetARandomSummonedEnemy(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getter.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.IsSummoned()){
                return u;
            }
        }
        
        return null;
    }


    /// <summary>
    /// True as soon as any opposing unit targets something other than the getter, including having
    /// no target at all.
    /// </summary>
    public bool HasEnemyNotAttackingMe(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getter.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.TargetUnit() != getter){
                return true;
            }
        }
        
        return false;
    }
    
    public bool HasEnemyAttackingMe(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        
        // Loops over m_teamUnits.Count, which is two after Awake, so it covers the same teams as
        // the other queries.
        for(int i=0; i<m_teamUnits.Count; i++){
            if(getter.TeamType() != (TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.TargetUnit() == getter){
                return true;
            }
        }
        
        return false;
    }
    
    public bool HasCCedEnemy(Unit getter)
    {
        List<Unit> candidates = new List<Unit>();
        
        for(int i=0; i<m_teamUnits.Count; i++){
            if(getter.TeamType() != (TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        foreach(Unit u in candidates){
            if(u.CrowdControlled()){
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Uses a strict comparison and includes the getter itself among the allies checked.
    /// </summary>
    public bool HasAllyHealthUnderRate(Unit getter, float rate)
    {
        foreach(Unit u in m_teamUnits[(int)getter.TeamType()]){
            if(u.HealthRate() < rate){
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// True when any team other than the getter's has at least one living unit.
    /// </summary>
    public bool HasEnemiesInArena(int getterTeamID)
    {
        List<Unit> candidates = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    candidates.Add(u);
                }
            }
        }
        
        if(candidates.Count > 0){
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Returns a new list that leaves out crowd-controlled units.
    /// </summary>
    public List<Unit> GetAllEnemies(int getterTeamID)
    {
        List<Unit> collection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    if(!u.CrowdControlled()){
                        collection.Add(u);
                    }
                }
            }
        }
        
        return collection;
    }
    
    
    /// <summary>
    /// Returns the live team list itself, not a copy.
    /// </summary>
    public List<Unit> GetAllAllies(int getterTeamID)
    {
        return m_teamUnits[getterTeamID];
    }
    
    /// <summary>
    /// Checks only x, with strict bounds, and leaves out crowd-controlled units. For position.x 10
    /// and range 30, units with x strictly between -20 and 40 qualify.
    /// </summary>
    public List<Unit> GetAllEnemiesInPositionRange(int getterTeamID, Vector2 position, float range)
    {
        List<Unit> enemiesInRange = new List<Unit>();
        
        List<Unit> allCollection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    allCollection.Add(u);
                }
            }
        }
        
        foreach(Unit u in allCollection){
            if(!u.CrowdControlled()){
                if(u.CurrentPosition().x < position.x + range){
                    if(u.CurrentPosition().x > position.x - range){
                        enemiesInRange.Add(u);
                    }
                }
            }
        }
        
        return enemiesInRange;
    }
    
    /// <summary>
    /// Keeps only the half-band in front of the getter. Right takes x strictly between position.x
    /// and position.x + range, and any other facing takes the mirror. A unit exactly at position.x
    /// is never included.
    /// </summary>
    public List<Unit> GetAllEnemiesInPositionFacingRange(int getterTeamID, Vector2 position, float range, UnitDefine.UnitFacing facing)
    {
        List<Unit> enemiesInRange = new List<Unit>();        
        List<Unit> allCollection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterTeamID != i){
                foreach(Unit u in m_teamUnits[i]){
                    allCollection.Add(u);
                }
            }
        }
        
        if(facing == UnitDefine.UnitFacing.Right){
            foreach(Unit u in allCollection){
                if(!u.CrowdControlled()){
                    if(u.CurrentPosition().x < position.x + range){
                        if(u.CurrentPosition().x > position.x){
                            enemiesInRange.Add(u);
                        }
                    }
                }
            }
        }else{
            foreach(Unit u in allCollection){
                if(!u.CrowdControlled()){
                    if(u.CurrentPosition().x > position.x - range){
                        if(u.CurrentPosition().x < position.x){
                            enemiesInRange.Add(u);
                        }
                    }
                }
            }
        }
        
        return enemiesInRange;
    }
    
    /// <summary>
    /// Unlike the range queries, this one includes crowd-controlled units.
    /// </summary>
    public List<Unit> GetAllEnemiesAttackingMe(Unit getterUnit)
    {
        List<Unit> attackingEnemies = new List<Unit>();
        List<Unit> allCollection = new List<Unit>();
        
		for(int i=0; i<(int)TeamType.Enemy+1; i++){
			if(getterUnit.TeamType() != (Arena.TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    allCollection.Add(u);
                }
            }
        }
        
        foreach(Unit u in allCollection){
            if(u.TargetUnit() == getterUnit){
                attackingEnemies.Add(u);
            }
        }
        
        return attackingEnemies;
    }
    
    /// <summary>
    /// Picks at random among allies with the given role. If none match, forceReturn picks from the
    /// whole team; otherwise the method returns null.
    /// </summary>
    public Unit GetAnAllyByRole(int getterTeamID, UnitDefine.Role role, bool forceReturn)
    {
        List<Unit> roleAllies = new List<Unit>();
        foreach(Unit u in m_teamUnits[getterTeamID]){
            if(u.UnitRole() == role){
                roleAllies.Add(u);
            }
        }
        
        if(roleAllies.Count == 0){
            if(forceReturn){
                return m_teamUnits[getterTeamID][Random.Range(0, m_teamUnits[getterTeamID].Count)];
            }
            return null;
        }else{
            return roleAllies[Random.Range(0, roleAllies.Count)];
        }
    }

    /// <summary>
    /// Returns a new list of allies whose role and attack act both match.
    /// </summary>
    public List<Unit> GetAlliesByRoleAndAttackAct(int getterTeamID, UnitDefine.Role role, UnitDefine.AttackAct attackAct)
    {
        List<Unit> matchingAllies = new List<Unit>();
        foreach(Unit u in m_teamUnits[getterTeamID]){
            if(u.UnitRole() == role && u.UnitAttackAct() == attackAct){
                matchingAllies.Add(u);
            }
        }
        
        return matchingAllies;
    }

    /// <summary>
    /// Finds the ally with the lowest HealthRate strictly below 1. If every ally is at full health,
    /// a random ally is returned instead.
    /// </summary>
    public Unit GetAnAllyWithLowestHPPercent(int getterTeamID)
    {
        float lowestHealthRate = 1f;
        Unit ret = null;
        foreach(Unit u in m_teamUnits[getterTeamID]){
            if(u.HealthRate() < lowestHealthRate){
                lowestHealthRate = u.HealthRate();
                ret = u;
            }
        }
        
        if(ret != null){
            return ret;
        }else{
            return m_teamUnits[getterTeamID][Random.Range(0, m_teamUnits[getterTeamID].Count)];
        }
    }
    
    /// <summary>
    /// Counts units on every team other than the getter's.
    /// </summary>
    public int EnemyCount(Unit getter)
    {
        List<Unit> collection = new List<Unit>();
        
        for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getter.TeamType() != (TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    collection.Add(u);
                }
            }
        }
        
        return collection.Count;
    }
    
    /// <summary>
    /// Counts units on the getter's own team.
    /// </summary>
    public int AllyCount(Unit getter)
    {
        List<Unit> collection = new List<Unit>();
        
        for(int i=0; i<(int)TeamType.Enemy+1; i++){
            if(getter.TeamType() == (TeamType)i){
                foreach(Unit u in m_teamUnits[i]){
                    collection.Add(u);
                }
            }
        }
        
        return collection.Count;
    }
    
    /// <summary>
    /// Always writes 75 and returns true; getterTeamID is not used.
    /// </summary>
    public bool GetTankPointX(int getterTeamID, ref float xCoord)
    {
        xCoord = 75;
        
        return true;
    }
    
    /// <summary>
    /// Gives the x coordinate attackRng to the left of the target, but never less than
    /// -m_horizontalExtend + 10. A target at -120 with range 40 gives -160, which is clamped to
    /// -140.
    /// </summary>
    public float GetMaxAttackRangeXToUnit(Unit targetUnit, float attackRng)
    {
        float rangeX = targetUnit.CurrentPosition().x - attackRng;
        
        if(rangeX < -m_horizontalExtend+10){
            rangeX = -m_horizontalExtend+10;
        }
        
        return rangeX;
    }
    
    public float HorizontalBound()
    {
        return m_horizontalExtend;
    }
    
    public float VerticalBound()
    {
        return m_verticalExtend;
    }
    
    /// <summary>
    /// Only adds the arena's world position; rotation and scale are not applied.
    /// </summary>
    public Vector3 ArenaLocalToWorldPoint(Vector3 arenaLocalPoint)
    {
        return transform.position + arenaLocalPoint; 
    }
    
    /// <summary>
    /// Clamps the world point to the tap box, then makes only y relative to the arena; x stays in
    /// world units. A world point (200, -50) clamps to (150, -55) and becomes (150, -55 minus the
    /// arena's y).
    /// </summary>
    public Vector2 WorldToLegalArenaLocalPoint(Vector3 WorldPoint)
    {
    	if(WorldPoint.y > TOP_BOUND){
    		WorldPoint.y = TOP_BOUND;
    	}
    	if(WorldPoint.y < BOTTOM_BOUND){
    		WorldPoint.y = BOTTOM_BOUND;
    	}
    	if(WorldPoint.x > RIGHT_BOUND){
    		WorldPoint.x = RIGHT_BOUND;
    	}
    	if(WorldPoint.x < LEFT_BOUND){
    		WorldPoint.x = LEFT_BOUND;
    	}
    	
        return new Vector2(WorldPoint.x, WorldPoint.y - transform.position.y); 
    }
    
    /// <summary>
    /// Returns a point in the right half of the arena, with z copying y as in Point2To3.
    /// </summary>
    public Vector3 RandomPoint3AtRightPart()
    {
        float x = Random.Range(0, m_horizontalExtend);
        float y = Random.Range(-m_verticalExtend, m_verticalExtend);
        
        return new Vector3(x, y, y);
    }
    
    /// <summary>
    /// Returns a point in the left half of the arena, with z copying y.
    /// </summary>
    public Vector3 RandomPoint3AtLeftPart()
    {
        float x = Random.Range(-m_horizontalExtend, 0);
        float y = Random.Range(-m_verticalExtend, m_verticalExtend);
        
        return new Vector3(x, y, y);
    }
    
    public Vector3 RandomPoint3()
    {
        float x = Random.Range(-m_horizontalExtend, m_horizontalExtend);
        float y = Random.Range(-m_verticalExtend, m_verticalExtend);
        
        return new Vector3(x, y, y);
    }
    
    public Vector2 RandomPoint2()
    {
        float x = Random.Range(-m_horizontalExtend, m_horizontalExtend);
        float y = Random.Range(-m_verticalExtend, m_verticalExtend);
        
        return new Vector2(x, y);
    }
    
    /// <summary>
    /// y is always -10. x is random within horizontalRange of center.x and clamped to the arena's
    /// horizontal extent.
    /// </summary>
    public Vector2 RandomCoinPoint2NearPoint(Vector2 center, float verticalRange, float horizontalRange)
    {
        float x = Random.Range(center.x - horizontalRange, center.x + horizontalRange);

        float y = -10;

        if(x > m_horizontalExtend){
            x = m_horizontalExtend;
        }
        if(x < -m_horizontalExtend){
            x = -m_horizontalExtend;
        }

        return new Vector2(x, y);
    }
    
    /// <summary>
    /// Copies y into z as well as y.
    /// </summary>
    public Vector3 Point2To3(Vector2 point2)
    {
        return new Vector3(point2.x, point2.y, point2.y);
    }
    
    /// <summary>
    /// Bounds are inclusive, so points on the edge are legal.
    /// </summary>
    public bool IsPointLegal(Vector2 point2)
    {
        if(point2.x >= -m_horizontalExtend && point2.x <= m_horizontalExtend && point2.y >= -m_verticalExtend && point2.y <= m_verticalExtend){
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Queues the unit for fading and removes it from its team at once, so queries stop returning
    /// it. The fade starts after 3.5 seconds when the unit has a death particle and after
    /// ERASE_DURATION otherwise. Only enemies that were not summoned count as kills and drop coins,
    /// equipment and experience.
    /// </summary>
    private void OnUnitDead(int team, Unit unit)
    {
        m_fadeOutUnits.Enqueue(unit);
        m_teamUnits[team].Remove(unit);

		if(!string.IsNullOrEmpty(unit.UnitData().m_deathParticleEffect)){
	        Invoke("FadeOutOneUnitFromFadeOutQueue", 3.5f);
		}else{
	        Invoke("FadeOutOneUnitFromFadeOutQueue", ERASE_DURATION);
		}
        
        if(team == (int)TeamType.Enemy && !unit.IsSummoned()){
			m_stRef.IncrementCount();
			m_stRef.SaveKillCount();
			
			AchievementChecker.CheckAchievement_022To024();
			
            // A level-assigned coin drop replaces the random roll. Random coin values are looked
            // up by level minus one.
            if(unit.UnitLevelData().m_assignCoinDrop){
                SpreadCoins(unit.UnitLevelData().m_assignCoinDropValue, unit);
            }else if(DropLootHelper.DecideIfDropCoin()){
                int coinValue = DropLootHelper.DecideCoinDropValue(unit.Level()-1);

                SpreadCoins(coinValue, unit);
            }

			bool currentModeIsAdvance = false;
			if(m_mode == SectionData.Mode.Advance){
				currentModeIsAdvance = true;
			}

            // Guaranteed drops pass the unit's lowest-quality limit, while random drops pass
            // Normal quality. Both pass whether the mode is Advance and the unit's higher unique
            // drop rate.
            if(unit.UnitLevelData().m_definitelyDrop){
                
                EquipmentData eqData = null;
                AdditionData additionData = null;
                if(DropLootHelper.DecideDropEq(ref eqData, ref additionData, unit.Level(), unit.UnitLevelData().m_limitLowestEqQuality, currentModeIsAdvance, unit.UnitData().m_higherUniqueDropRate)){
                    if(eqData != null){
                        SpreadEq(eqData, additionData, unit);
                    }else{
                        Debug.Log("Oops eqData is null");
                    }
                }
                
            }else if(DropLootHelper.DecideIfDropEq()){
                
                EquipmentData eqData = null;
                AdditionData additionData = null;
                if(DropLootHelper.DecideDropEq(ref eqData, ref additionData, unit.Level(), Equipment.EquipmentQuality.Normal, currentModeIsAdvance, unit.UnitData().m_higherUniqueDropRate)){
                    if(eqData != null){
                        SpreadEq(eqData, additionData, unit);
                    }
                }
            }
            
            // Every counted enemy death drops experience looked up by its level minus one.
            SpreadExp(GameDef.MobExp(unit.Level()-1), unit);
        }
    }
    
    private void FadeOutOneUnitFromFadeOutQueue()
    {
		// Checked when a fade starts. It counts units of either team still waiting to fade, so
		// five or more deaths within a short window award it once.
		if(!m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.MemberDead] && m_fadeOutUnits.Count >= 5){
			m_stRef.m_earnedAchievement[(int)AriesGame.Achievement.MemberDead] = true;
			m_stRef.SaveEarnedAchievement();
			
			Notify.ShowAchievement((int)AriesGame.Achievement.MemberDead);
		}
	
        Unit unit = m_fadeOutUnits.Dequeue();
        m_deadUnits.Enqueue(unit);
        unit.FadeOutUnit();
        
        // Each fade schedules exactly one cleanup, matching one dequeue from m_deadUnits.
        Invoke("TrashOneUnitFromDeadUnitQueue", ERASE_DURATION);
    }
    
    /// <summary>
    /// Clears every target that points at this unit before its CleanUp, so no unit in m_unitList
    /// keeps targeting it.
    /// </summary>
    private void TrashOneUnitFromDeadUnitQueue()
    {
        Unit unit = m_deadUnits.Dequeue();
        UnSetAllUnitsTargetFromThisOne(unit);
        unit.CleanUp();
        unit = null;
    }
    
    public void UnSetAllUnitsTargetFromThisOne(Unit thisUnit)
    {
        foreach(Unit u in m_unitList){
            if(u.TargetUnit() == thisUnit){
                u.UnSetTargetUnit();
            }
        }
    }
    
    public void PlayArenaGlobalAni(GlobalAni ani)
    {
        // Plays a clip on this object's legacy animation component.
        this.animation.Play(GLOBAL_ANIMATION_NAME[(int)ani]);
    }
    
    /// <summary>
    /// Splits value greedily into MidGold, MidSilver, MidCopper and SmallCopper coins using
    /// DropLootHelper.CoinValue. Any remainder smaller than the SmallCopper value is not spawned. A
    /// value equal to one MidGold plus one SmallCopper spawns exactly two coins.
    /// </summary>
    private void SpreadCoins(int value, Unit unit)
    {
        if(value > 0){
            int goldCount = value / DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidGold];
            int remainValue = value - (DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidGold] * goldCount);
            
            int silverCount = remainValue / DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidSilver];
            remainValue %= DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidSilver];
            
            int copperCount = remainValue / DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidCopper];
            remainValue %= DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.MidCopper];
            
            int smallCopperCount = remainValue / DropLootHelper.CoinValue[(int)DropLootHelper.CoinType.SmallCopper];
            
            for(int i=0; i<goldCount; i++){
                SpreadOneCoin(DropLootHelper.CoinType.MidGold, unit);
            }
            
            for(int i=0; i<silverCount; i++){
                SpreadOneCoin(DropLootHelper.CoinType.MidSilver, unit);
            }
            
            for(int i=0; i<copperCount; i++){
                SpreadOneCoin(DropLootHelper.CoinType.MidCopper, unit);
            }
            
            for(int i=0; i<smallCopperCount; i++){
                SpreadOneCoin(DropLootHelper.CoinType.SmallCopper, unit);
            }
        }
    }
    
    /// <summary>
    /// Loads the prefab for the coin type and places it at the dying unit's world position. It
    /// wires the coin to the loot layer and UI, bounces it, and tweens it over 0.66 seconds to a
    /// random point up to 40 units to either side.
    /// </summary>
    private void SpreadOneCoin(DropLootHelper.CoinType coinType, Unit unit)
    {
        GameObject newCoin = Instantiate(Resources.Load(ResourcePath.LootCoinPath + 
                    ResourcePath.LootCoinObjectNames[(int)coinType])) as GameObject;
        
        newCoin.transform.position = unit.WorldPosition();
        
        Coin coinScript = newCoin.GetComponent<Coin>();
        coinScript.AttachToStageLayer(m_coinAttachLayer);
        coinScript.SetReceiveAnimationPosition(m_lootDisplay.GetIconWorldPosition());
        coinScript.SetLootDisplayUI(m_lootDisplay);
        
        if(coinScript != null){
            coinScript.Bounce();
            
            Vector2 pos = RandomCoinPoint2NearPoint(unit.CurrentPosition(), 10f, 40f);
            iTween.MoveTo(newCoin, iTween.Hash("position", transform.TransformPoint(Point2To3(pos)), "time", 0.66f, "easetype", 
                                               iTween.EaseType.linear));
        }
    }
    
    /// <summary>
    /// Same flow as a coin, with the equipment data set before the bounce and a spread of up to 50
    /// units.
    /// </summary>
    private void SpreadEq(EquipmentData eqData, AdditionData additionData, Unit unit)
    {
        GameObject newEq = Instantiate(Resources.Load(ResourcePath.LootEqObject)) as GameObject;
        
        newEq.transform.position = unit.WorldPosition();
        
        LootEq eqScript = newEq.GetComponent<LootEq>();
        eqScript.AttachToStageLayer(m_coinAttachLayer);
        eqScript.SetReceiveAnimationPosition(m_lootDisplay.GetIconWorldPosition());
        eqScript.SetLootDisplayUI(m_lootDisplay);
        
        if(eqScript != null){
            eqScript.SetData(eqData, additionData);
            
            eqScript.Bounce();
            
            Vector2 pos = RandomCoinPoint2NearPoint(unit.CurrentPosition(), 10f, 50f);
            iTween.MoveTo(newEq, iTween.Hash("position", transform.TransformPoint(Point2To3(pos)), "time", 0.66f, 
                                "easetype", iTween.EaseType.linear));
        }
    }
    
    /// <summary>
    /// Each active buff doubles the amount, so with both active an enemy worth 10 gives 40.
    /// </summary>
    private void SpreadExp(int exp, Unit unit)
    {
        if(PersistentManager<AriesGame>.Instance.vedioExpBuff){
            exp *= 2;
        }
        if(PersistentManager<AriesGame>.Instance.productExpBuff){
            exp *= 2;
        }
        
        GameObject newExp = Instantiate(Resources.Load(ResourcePath.LootExpObject)) as GameObject;
        
        newExp.transform.position = unit.WorldPosition();
        
        LootExp expScript = newExp.GetComponent<LootExp>();
        expScript.AttachToStageLayer(m_coinAttachLayer);
        expScript.SetReceiveAnimationPosition(m_lootDisplay.GetIconWorldPosition());
        expScript.SetLootDisplayUI(m_lootDisplay);
        
        if(expScript != null){
            // The pickup gets a reference to this arena and its amount before it bounces and
            // moves; a spread of up to 35 units is used.
            expScript.SetArenaRef(this);
            expScript.SetExp(exp);
        
            expScript.Bounce();
            
            Vector2 pos = RandomCoinPoint2NearPoint(unit.CurrentPosition(), 10f, 35f);
            iTween.MoveTo(newExp, iTween.Hash("position", transform.TransformPoint(Point2To3(pos)), "time", 0.66f, 
                                "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Adds to the running total read by ExpGained.
    /// </summary>
    public void AccumGainedExp(int exp)
    {
        m_expGained += exp;
    }
    private void OnPauseButton()
    {
        PauseGame();     
    }
    
	private void OnChangeSpeedButton()
	{
		ChangeSpeed();
	}

    /// <summary>
    /// Does nothing if time is already paused or the menu is already showing. Otherwise it plays
    /// the pause sound, mutes music, pauses time through TheStar and swaps the pause button for the
    /// menu.
    /// </summary>
    public void PauseGame()
    {
        if(!TheStar.IsPauseTime() && !m_uiPauseMenu.activeInHierarchy){
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_pauseSE);
			Ekho.setMusicEnable(false);
			
			TheStar.PauseTime();
	        
	        m_pauseButton.SetActive(false);
	        m_uiPauseMenu.SetActive(true);
        }
    }
    
	/// <summary>
	/// Toggles between normal and fast speed, updating the button sprite and the default time scale
	/// together.
	/// </summary>
	public void ChangeSpeed()
	{
			if(m_currentSpeedType == SpeedType.Normal){
				m_currentSpeedType = SpeedType.Fast;
				m_spdChangeBtnSprite.SetSprite("spdFast");
				
				TheStar.SetDefaultTimeScale(FAST_SPEED);
			}else{
				m_currentSpeedType = SpeedType.Normal;
				m_spdChangeBtnSprite.SetSprite("spdNormal");
				
				TheStar.SetDefaultTimeScale(NORMAL_SPEED);
			}
	}
    
    /// <summary>
    /// Pause state lives in TheStar, not in this class.
    /// </summary>
    public bool IsPausing()
    {
        return TheStar.IsPauseTime();
    }
    
    private void OnContinueButton()
    {
        ResumeGame();
    }
    
    /// <summary>
    /// Does nothing unless time is paused. Music comes back only when the game's music setting is
    /// on.
    /// </summary>
    private void ResumeGame()
    {
        if(TheStar.IsPauseTime()){
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_resumeSE);
			if(PersistentManager<AriesGame>.Instance.isMusic){
				Ekho.setMusicEnable(true);
			}
			
            TheStar.ResumeTime();            
            
            m_pauseButton.SetActive(true);
            m_uiPauseMenu.SetActive(false);
        }
    }
    
    /// <summary>
    /// Ends battle input, plays the retreat sound, asks the level director to retreat at once and
    /// hides the pause menu.
    /// </summary>
    private void OnRetreatButton()
    {
		EndBattle();
		
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_retreatSE);
		
        m_levelDirector.InstantRetreat();
        
        m_uiPauseMenu.SetActive(false);
    }
    
	/// <summary>
	/// Shows the skill button of the player unit at that index, if one exists; indexes past the
	/// team size are ignored.
	/// </summary>
	public void ShowPlayerUnitSkillButton(int index)
	{
		if(index < m_teamUnits[(int)TeamType.Player].Count){
			m_teamUnits[(int)TeamType.Player][index].ShowSkillButton();
		}
	}
	
	/// <summary>
	/// Returns true only when save data exists and it consumed an item. Every player unit then
	/// refreshes its displayed carry count.
	/// </summary>
	public bool UseCombatItem()
	{
		if(m_stRef != null){
			if(m_stRef.UseCombatItem()){
				foreach(Unit u in m_teamUnits[(int)TeamType.Player]){
					u.UpdateCombatItemCount(m_stRef.CombatItemCarryCount());
				}
				
				return true;
			}else{
				return false;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Forwards to the loot layer, which holds every spawned pickup.
	/// </summary>
	public void TriggerAllLoots()
	{
		m_coinAttachLayer.TriggerAllLoots();
	}
}
