/*
 * Runs a scripted turn-based boss fight as one state machine driven from Update, with a set of
 * public flags choosing which stage runs each frame. While the full-screen Darkness sprite is
 * opaque, the screen is fading in, flashing or finished. Once it is clear, Update runs one of
 * three modes: dialogue (advancing OkaLines with the Typewriter), combat (the attack script picked
 * by Attack and stepped through by Phase), or the menu (ShowMenu, where the player attacks and Oka
 * dodges). Helper methods such as UpdateSpeechBubble, SpecialCase, EndTurn, ResizeArena and
 * Animate change the shared flags, which hands control from one mode to the next. GameOver
 * switches Update to a separate timed lose sequence.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleSceneScript : MonoBehaviour
{
	public Vignetting VignettingEffect;
	public Bloom BloomEffect;
	public TypewriterEffect MenuTypewriter;
	public FigureEightScript TorsoMovement;
	public FigureEightScript LegMovement;
	public TypewriterEffect Typewriter;
	public HeadBobScript HeadMovement;
	public PlayerScript Player;
	public GameObject HeartbreakEffect;
	public GameObject NineNineNineNine;
	public GameObject AttackAnimation;
	public GameObject SpeechBubble;
	public GameObject DefeatedOka;
	public GameObject Yanderetale;
	public GameObject NewEnemy;
	public GameObject YouLose;
	public GameObject YouWin;
	public GameObject Arena;
	public GameObject Beam;
	public GameObject Miss;
	public GameObject HUD;
	/// <summary>
	/// Every loop over this array starts at index 1, so element 0 is never rescaled, enabled,
	/// reconfigured or hidden by this class.
	/// </summary>
	public OkaDemonArmScript[] OkaDemonArms;
	public GameObject[] DirectionalHazard;
	public GameObject[] Enemy;
	public AudioClip CutsceneMusic;
	public AudioClip GameOverMusic;
	public AudioClip Megayanvania;
	public AudioClip DemonVoice;
	public AudioClip OkaVoice;
	public AudioClip Peace;
	public AudioClip HeartbreakClip;
	public AudioClip AttackClip;
	public AudioClip SummonClip;
	public AudioClip FlashClip;
	public Transform SpawnPoint;
	public Transform RightWall;
	public Transform LeftWall;
	public Transform Oka;
	public UITexture DefeatedOkaHead;
	public UITexture Heartbroken;
	public UITexture OkaTorso;
	public UITexture OkaHead;
	public UITexture OkaLeg;
	public UISprite Darkness;
	public Texture[] OkaTorsos;
	public Texture[] OkaFaces;
	public Texture[] OkaLegs;
	public string[] MenuLines;
	public string[] OkaLines;
	/// <summary>
	/// Maps a dialogue line index to an index into OkaFaces. UpdateSpeechBubble indexes it and
	/// OkaLines with CurrentLine, so both arrays need an entry for every line the script reaches.
	/// </summary>
	public int[] OkaFaceIDs;
	public float FirstAttackTimer = 0.0f;
	public float TransformTimer = 0.0f;
	public float CutsceneTimer = 0.0f;
	public float GameOverTimer = 0.0f;
	public float AttackTimer = 0.0f;
	public float FlashTimer = 0.0f;
	public float ShakeTimer = 0.0f;
	public float AnimTimer = 0.0f;
	/// <summary>
	/// Seconds per torso frame in Animate. Attack 24 sets it to 0 so frames advance every Update,
	/// and attack 25 adds 0.01 after each slam, slowing the animation as it goes.
	/// </summary>
	public float AnimThreshold = 0.1f;
	public float EndTimer = 0.0f;
	public float Timer = 0.0f;
	/// <summary>
	/// Maximum random camera offset while ShakeCamera is set. It decays by one unit per second, and
	/// the shake stops when it reaches zero.
	/// </summary>
	public float Intensity = 0.0f;
	public bool FirstAttackHappened = false;
	public bool GameOverSequence = false;
	public bool TimeToTransform = false;
	public bool Transforming = false;
	public bool ChangeSprite = true;
	public bool CannotDodge = false;
	public bool FirstAttack = false;
	public bool ShakeCamera = false;
	public bool BattleLoop = false;
	public bool Attacked = false;
	public bool Cutscene = false;
	public bool Finished = false;
	public bool ShowMenu = false;
	public bool Flashing = false;
	public bool Silence = false;
	public bool Combat = false;
	public bool Quit = false;
	/// <summary>
	/// Index of the dialogue line on display. It only moves forward, through UpdateSpeechBubble or
	/// the skip shortcuts, and SpecialCase keys its story events on exact values of it.
	/// </summary>
	public int CurrentLine = 0;
	/// <summary>
	/// Selects which attack script the combat branch runs. It goes up by one each time a turn
	/// begins, and the skip shortcuts set it directly.
	/// </summary>
	public int Attack = 0;
	/// <summary>
	/// Sign flipped after each shake step, so the defeated sprite alternates left and right of
	/// centre.
	/// </summary>
	public int Invert = 1;
	public int ShakeX = 0;
	/// <summary>
	/// Animation frame counter used by Animate. It runs 1 to 3, and then Animate resets it to 0 and
	/// advances Phase.
	/// </summary>
	public int Frame = 1;
	/// <summary>
	/// Step within the current attack script. It starts at 1 for each attack and is advanced by the
	/// script itself, by Animate or by ResizeArena.
	/// </summary>
	public int Phase = 1;
	/// <summary>
	/// Menu turn counter. It is incremented before use, so the first menu shows MenuLines[1].
	/// </summary>
	public int Turn = 0;
	public int EnemyID = 0;
	/// <summary>
	/// The enemy index used on the previous random turn, so the same prefab is not spawned twice in
	/// a row.
	/// </summary>
	public int LastID = 0;
	public int ID = 0;

	/// <summary>
	/// Puts the scene into its opening state. The demon arms are collapsed to zero height, the
	/// first line is loaded without being typed, the post effects are off, the arena is hidden and
	/// the screen is fully dark, so Update begins by fading the Darkness sprite in.
	/// </summary>
	public void Start()
	{
		this.ID = 1;
		// Flattens each arm's Y scale while keeping its X and Z scale, so the arms are invisible
		// until something regrows them.
		while (this.ID < this.OkaDemonArms.Length)
		{
			this.OkaDemonArms[this.ID].transform.localScale = new Vector3(this.OkaDemonArms[this.ID].transform.localScale.x, 0f, this.OkaDemonArms[this.ID].transform.localScale.z);
			this.ID++;
		}
		this.Typewriter.mLabel.text = this.OkaLines[this.CurrentLine];
		this.MenuTypewriter.mLabel.text = string.Empty;
		this.VignettingEffect.enabled = false;
		this.BloomEffect.enabled = false;
		this.Oka.localPosition = new Vector3(this.Oka.localPosition.x, 0f, this.Oka.localPosition.z);
		this.Arena.active = false;
		// An opaque Darkness sprite keeps Update in its fade branch until the alpha reaches
		// exactly zero, which takes one second at the fade rate of one unit per second.
		this.Darkness.color = new Color(this.Darkness.color.r, this.Darkness.color.g, this.Darkness.color.b, 1f);
	}

	public bool DodgeIncrease = true;
	/// <summary>
	/// Threshold at which DodgeValue stops rising and begins falling.
	/// </summary>
	public int DodgeCeiling = 10;
	public float DodgeTimer = 0.0f;
	/// <summary>
	/// Per-frame horizontal offset applied to Oka during a dodge. It is not a position: it is added
	/// to Oka's X position every frame.
	/// </summary>
	public float DodgeValue = 0.0f;
	public int DodgePhase = 1;
	public bool Dodge = false;
	/// <summary>
	/// Both direction fields start at 0, which is outside the Random.Range(1,5) result of 1 to 4,
	/// so the first reroll loop always produces a direction.
	/// </summary>
	public int LastDirection = 0;
	public int Direction = 0;
	public int Slams = 0;

	/// <summary>
	/// Runs every frame and picks exactly one mode from the flags. The order of the tests decides
	/// which mode wins: GameOverSequence first, then whether Darkness is clear, then ShowMenu, then
	/// Combat. The effect toggle and the fading under Silence run after the mode, whatever mode is
	/// active.
	/// </summary>
	public void Update()
	{
		// Cutscene lines advance themselves. This timer only runs after a line has finished
		// typing, and once it passes one second it triggers the same advance as pressing z.
		if (this.Cutscene == true && this.Typewriter.Finished == true)
		{
			this.CutsceneTimer += Time.deltaTime;
		}
		if (this.GameOverSequence == false)
		{
			// The equality test works because every fade uses Mathf.MoveTowards, which lands
			// exactly on 0. Flash sets the alpha back to 1, which pauses both dialogue and combat
			// until the flash finishes.
			if (this.Darkness.color.a == 0)
			{
				if (this.ShowMenu == false)
				{
					if (this.Combat == false)
					{
						// Adds a one-second pause after the screen clears (or after Timer is reset
						// when the first attack starts) before the bubble appears or any input is
						// read.
						this.Timer += Time.deltaTime;
						if (this.Timer > 1f)
						{
							if (this.Transforming == false)
							{
								this.SpeechBubble.active = true;
							}
							if (this.Typewriter.Finished == false)
							{
								if (this.FirstAttack == false && this.Cutscene == false)
								{
									// Pressing z while a line is typing completes it at once. The
									// typewriter's label is filled with the full text, and its
									// offset is moved to the end so it stops typing.
									if (Input.GetKeyDown("z"))
									{
										this.Typewriter.mLabel.text = this.Typewriter.mFullText;
										this.Typewriter.mCurrentOffset = this.Typewriter.mFullText.Length;
									}
								}
							}
							else if (this.FirstAttack == true)
							{
								this.FirstAttackTimer += Time.deltaTime;
								if (this.FirstAttackTimer > 1f)
								{
									this.EnterCombat();
									this.Player.enabled = false;
									this.FirstAttackHappened = true;
									PlayerPrefs.SetInt("CanSkip1", 1);
								}
							}
							else if ((this.Cutscene == false && Input.GetKeyDown("z")) || this.CutsceneTimer > 1f)
							{
								// Resetting here means each cutscene line waits its own full
								// second after it finishes typing.
								this.CutsceneTimer = 0;
								if (this.Transforming == false)
								{
									if (this.BattleLoop == false)
									{
										if (this.TimeToTransform == false)
										{
											this.UpdateSpeechBubble();
										}
										else
										{
											this.SpeechBubble.active = false;
											this.TimeToTransform = false;
											this.Transforming = true;
											this.Beam.active = true;
										}
									}
									else if (this.Attacked == false)
									{
										// This is the first advance into a battle loop that has
										// never shown the menu. The music switches only if it is
										// not already playing, so the track does not restart.
										if (this.audio.clip != this.Megayanvania)
										{
											this.audio.clip = this.Megayanvania;
											this.audio.Play();
										}
										this.OkaTorso.mainTexture = this.OkaTorsos[1];
										this.TorsoMovement.enabled = true;
										this.HeadMovement.enabled = true;
										this.SpeechBubble.active = false;
										this.Player.gameObject.active = false;
										this.ShowMenu = true;
									}
									else if (this.Cutscene == false || (this.Cutscene == true && this.audio.time > 35))
									{
										// This branch begins the next attack turn. During a
										// cutscene it waits until the music is past 35 seconds;
										// before that, each auto-advance resets CutsceneTimer and
										// retries a second later. Ending the cutscene this way
										// saves CanSkip3.
										if (this.Cutscene == true)
										{
											PlayerPrefs.SetInt("CanSkip3", 1);
										}
										this.SpeechBubble.active = false;
										this.Cutscene = false;
										this.Combat = true;
										this.Phase = 1;
										this.Attack++;
									}
								}
							}
							// The x shortcuts only work once an earlier run has saved the matching
							// PlayerPrefs flag. Each shortcut repeats the state changes that the
							// normal dialogue would have made up to that point.
							if (Input.GetKeyDown("x"))
							{
								if (this.FirstAttack == false && this.FirstAttackHappened == false && PlayerPrefs.GetInt("CanSkip1") == 1)
								{
									this.RightWall.localPosition = new Vector3(0.05f, this.RightWall.localPosition.y, this.RightWall.localPosition.z);
									this.LeftWall.localPosition = new Vector3(-0.05f, this.LeftWall.localPosition.y, this.LeftWall.localPosition.z);
									this.SpeechBubble.active = false;
									this.FirstAttackHappened = true;
									this.Oka.localPosition = new Vector3(this.Oka.localPosition.x, 5, this.Oka.localPosition.z);
									this.Player.enabled = false;
									this.Arena.active = true;
									this.FirstAttack = true;
									this.CurrentLine = 4;
									this.audio.Stop();
									this.Timer = 0;
									this.Attack++;
									this.EnterCombat();
								}
								if (this.CurrentLine > 17 && this.CurrentLine < 33 && PlayerPrefs.GetInt("CanSkip2") == 1)
								{
									this.SpeechBubble.active = false;
									this.BattleLoop = true;
									this.CurrentLine = 33;
									this.ShowMenu = true;
								}
								if (this.Cutscene == true && PlayerPrefs.GetInt("CanSkip3") == 1)
								{
									this.QuickTransformation();
									this.CurrentLine = 42;
									this.Attack = 15;
									this.Turn = 14;
									this.SpeechBubble.active = false;
									this.BattleLoop = true;
									this.Cutscene = false;
									this.Combat = true;
									this.Phase = 1;
								}
							}
						}
					}
					else
					{
						//-------//
						//PHASE 1//
						//-------//
						if (this.Attack == 1)
						{
							// Attack 1 is a single scripted sequence. Animate steps move Phase
							// forward when their three-frame animation ends, and the timed steps
							// move it forward after fixed delays. It finishes by returning to
							// dialogue rather than going through EndTurn, so no menu follows it.
							if (this.Phase == 1)
							{
								this.Animate(3);
							}
							else if (this.Phase == 2)
							{
								// The player is set to slam in direction 3. Direction 3 also
								// selects the torso frames that Animate showed in the step before.
								AudioSource.PlayClipAtPoint(this.SummonClip, this.transform.position);
								this.Player.BecomePlatformer();
								this.Player.SlamDirection = 3;
								this.Player.enabled = true;
								this.Player.Slam = true;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 0.2f)
								{
									// NewEnemy only holds the most recent spawn. The Destroy in
									// phase 5 removes this object only; later spawns in this
									// attack are not destroyed by this class.
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[0], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y - 2.85f, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else if (this.Phase == 4)
							{
								this.Animate(1);
							}
							else if (this.Phase == 5)
							{
								Destroy(this.NewEnemy);
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[1], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y - 4, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 6)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 0.75f)
								{
									// The player switches from platformer to floater 0.75 seconds
									// after the second enemy appears.
									this.Player.BecomeFloater();
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else if (this.Phase == 7)
							{
								this.Animate(2);
							}
							else if (this.Phase == 8)
							{
								AudioSource.PlayClipAtPoint(this.SummonClip, this.transform.position);
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[2], new Vector3(this.SpawnPoint.position.x - 5, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 9)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.5f)
								{
									// From phase 9 to 12 an enemy spawns about once per interval:
									// phase 9 after 1.5 seconds, then phases 10, 11 and 12 after
									// about 1 second each. Each spawn sits at the spawn point and
									// is parented to it.
									this.OkaTorso.mainTexture = this.OkaTorsos[2];
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[3], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else if (this.Phase == 10)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[4], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else if (this.Phase == 11)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[3], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else if (this.Phase == 12)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[5], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.AttackTimer = 0;
									this.Phase++;
								}
							}
							else
							{
								// Phases 13 and above fall through to here and wait four seconds.
								// The attack then closes, and UpdateSpeechBubble moves to the next
								// line, with Timer still past one second.
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 4)
								{
									this.Player.enabled = false;
									this.FirstAttack = false;
									this.AttackTimer = 0;
									this.Combat = false;
									this.UpdateSpeechBubble();
								}
							}
						}
						//-------//
						//PHASE 2//
						//-------//
						else if (this.Attack == 2)
						{
							// Attacks 2 to 13 follow the same three steps: ResizeArena moves the
							// walls to ±0.12 and enables the player when they arrive, then one
							// enemy is spawned, then EndTurn runs after the set number of seconds.
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								// Only attack 2 forces platformer mode. Later attacks keep
								// whatever mode the player was left in.
								this.Player.BecomePlatformer();
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[6], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								// AttackTimer is reset by EndTurn, so the next attack's timed step
								// starts from zero.
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 3//
						//-------//
						else if (this.Attack == 3)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[7], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 4//
						//-------//
						else if (this.Attack == 4)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[8], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 8)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 5//
						//-------//
						else if (this.Attack == 5)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[9], new Vector3(this.SpawnPoint.position.x - 12.5f, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 5)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 6//
						//-------//
						else if (this.Attack == 6)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[10], new Vector3(this.SpawnPoint.position.x + 12.5f, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 5)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 7//
						//-------//
						else if (this.Attack == 7)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[11], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 7)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 8//
						//-------//
						else if (this.Attack == 8)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[12], new Vector3(this.SpawnPoint.position.x + 36.5f, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 5)
								{
									this.EndTurn();
								}
							}
						}
						//-------//
						//PHASE 9//
						//-------//
						else if (this.Attack == 9)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[13], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 10//
						//--------//
						else if (this.Attack == 10)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[14], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 11//
						//--------//
						else if (this.Attack == 11)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[15], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 12//
						//--------//
						else if (this.Attack < 14)
						{
							// Attacks 12 and 13 share this random branch.
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								// The reroll loop runs only when LastID is 13. With LastID
								// starting at 0, attack 12 keeps enemy 13; attack 13 then rerolls
								// until Random.Range(13,16) gives 14 or 15.
								this.EnemyID = 13;
								while (this.EnemyID == this.LastID)
								{
									this.EnemyID = UnityEngine.Random.Range(13, 16);
								}
								this.LastID = this.EnemyID;
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[this.EnemyID], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 14//
						//--------//
						else if (this.Attack == 14 || this.Attack == 26)
						{
							// Attacks 14 and 26 are empty turns that go straight back to the menu.
							this.EndTurn();
						}
						//--------//
						//PHASE 15//
						//--------//
						else if (this.Attack == 15)
						{
							if (this.Phase == 1)
							{
								// Attack 15 narrows the arena to ±0.05, less than the ±0.12 used
								// by most attacks.
								this.ResizeArena(0.05f);
							}
							else if (this.Phase == 2)
							{
								this.Player.BecomeFloater();
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[16], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 16//
						//--------//
						else if (this.Attack == 16)
						{
							if (this.Phase == 1)
							{
								// Attack 16 chains four sub-attacks. Each one places the player,
								// flashes, waits until Flashing clears, spawns one enemy, lets the
								// player act for a fixed time, then destroys that enemy and
								// flashes again.
								this.Player.transform.localPosition = new Vector3(0.1f, -0.09f, 0);
								this.Player.BecomePlatformer();
								this.ResizeArenaImmediately(0.12f);
								this.Flash();
								this.Phase++;
							}
							else if (this.Phase == 2)
							{
								// While Flashing is set, Darkness is opaque and this branch does
								// not run at all. By the time this test is reached, the flash has
								// already finished.
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[17], new Vector3(this.SpawnPoint.position.x - 30, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 2)
								{
									// Moves the player back to a set spot between sub-attacks, so
									// each one starts from a known position whatever happened in
									// the last.
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 4)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[18], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 5)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.5f)
								{
									this.Player.transform.localPosition = new Vector3(0.1f, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 6)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[17], new Vector3(this.SpawnPoint.position.x - 30, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 7)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 2)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 8)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[19], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 9)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.9f)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 10)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[20], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 11)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									// AttackTimer is not reset on this last step. EndTurn clears
									// it once the final flash ends.
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 12)
							{
								if (!this.Flashing)
								{
									this.EndTurn();
								}
							}
						}
						//----------------//
						//PHASE 17 AND 21//
						//----------------//
						else if (this.Attack == 17 || this.Attack == 21)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.12f);
							}
							else if (this.Phase == 2)
							{
								this.Player.BecomeFloater();
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[21], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								// The spawned object is set active explicitly right after it is
								// created.
								this.NewEnemy.active = true;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 18//
						//--------//
						else if (this.Attack == 18)
						{
							if (this.Phase == 1)
							{
								// Attack 18 follows the same flash-and-swap pattern as attack 16,
								// and also switches the player between floater and platformer for
								// each sub-attack.
								this.Player.transform.localPosition = new Vector3(0.1f, -0.05f, 0);
								this.Player.BecomeFloater();
								this.ResizeArenaImmediately(0.12f);
								this.Flash();
								this.Phase++;
							}
							else if (this.Phase == 2)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[22], new Vector3(this.SpawnPoint.position.x - 14, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.05f, 0);
									this.Player.BecomePlatformer();
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 4)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[23], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 5)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 2)
								{
									this.Player.transform.localPosition = new Vector3(-0.1f, -0.05f, 0);
									this.Player.BecomeFloater();
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 6)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[24], new Vector3(this.SpawnPoint.position.x + 14, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 7)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.05f, 0);
									this.Player.BecomePlatformer();
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 8)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[23], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 9)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 2)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 10)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[25], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 11)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 12)
							{
								if (!this.Flashing)
								{
									this.EndTurn();
								}
							}
						}
						//----------------//
						//PHASE 19 AND 20//
						//----------------//
						else if (this.Attack == 19 || this.Attack == 20)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.05f);
							}
							else if (this.Phase == 2)
							{
								// Rerolls until the new direction differs from the last one, so
								// two slams in a row never share a direction. The result is 1 to
								// 4.
								while (this.Direction == this.LastDirection)
								{
									this.Direction = UnityEngine.Random.Range(1,5);
								}
								this.LastDirection = this.Direction;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								// Moves the player back toward the arena centre at 0.5 units per
								// second during the wind-up animation, and Animate advances Phase
								// when the wind-up finishes.
								this.Player.transform.localPosition = Vector3.MoveTowards(this.Player.transform.localPosition,new Vector3(0,-0.05f,0),Time.deltaTime*0.5f);
								this.Animate(this.Direction);
							}
							else if (this.Phase == 4)
							{
								// The direction value indexes both the hazard prefab and the
								// player's slam direction, so DirectionalHazard needs entries at
								// indices 1 to 4.
								Instantiate(this.DirectionalHazard[this.Direction],this.SpawnPoint.position,Quaternion.identity);
								this.Player.SlamDirection = this.Direction;
								this.Player.Slam = true;
								this.AttackTimer = 0;
								this.Phase++;
								this.Slams++;
							}
							else if (this.Phase == 5)
							{
								// Attack 20 runs the same slam loop with its timer 1.2 times
								// faster, so the two-second gap between slams takes about 1.67
								// seconds.
								if (this.Attack == 19)
								{
									this.AttackTimer += Time.deltaTime;
								}
								else if (this.Attack == 20)
								{
									this.AttackTimer += Time.deltaTime*1.2f;
								}
								if (this.AttackTimer > 2)
								{
									// The loop goes back to choosing a direction until ten slams
									// are done. After the tenth, it waits until the timer passes 3
									// and then ends the turn.
									if (this.Slams < 10)
									{
										this.Phase = 2;
									}
									else if (this.AttackTimer > 3)
									{
										// Switches the torso to the transformed texture, replacing
										// the last wind-up frame that Animate left in place.
										this.OkaTorso.mainTexture = this.OkaTorsos[11];
										this.EndTurn();
									}
								}
							}
						}
						//--------//
						//PHASE 22//
						//--------//
						else if (this.Attack == 22)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.05f);
							}
							else if (this.Phase == 2)
							{
								this.Player.BecomeFloater();
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[26], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 8)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 23//
						//--------//
						else if (this.Attack == 23)
						{
							if (this.Phase == 1)
							{
								this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
								this.Player.BecomePlatformer();
								this.ResizeArenaImmediately(0.12f);
								this.Flash();
								this.Phase++;
							}
							else if (this.Phase == 2)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[19], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.9f)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 4)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[25], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y + 5, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 5)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.transform.localPosition = new Vector3(-0.1f, -0.05f, 0);
									this.Player.BecomeFloater();
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 6)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[24], new Vector3(this.SpawnPoint.position.x + 14, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 7)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.BecomePlatformer();
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 8)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[18], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 9)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.5f)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 10)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[20], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 11)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 3)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 12)
							{
								if (!this.Flashing)
								{
									this.NewEnemy = (GameObject)Instantiate(this.Enemy[18], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
									this.NewEnemy.transform.parent = this.SpawnPoint;
									this.Player.enabled = true;
									this.Phase++;
								}
							}
							else if (this.Phase == 13)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 1.5f)
								{
									this.Player.transform.localPosition = new Vector3(0, -0.09f, 0);
									this.Player.enabled = false;
									Destroy(this.NewEnemy);
									this.AttackTimer = 0;
									this.Phase++;
									this.Flash();
								}
							}
							else if (this.Phase == 14)
							{
								if (!this.Flashing)
								{
									this.EndTurn();
								}
							}
						}
						//--------//
						//PHASE 24//
						//--------//
						else if (this.Attack == 24)
						{
							if (this.Phase == 1)
							{
								this.ResizeArena(0.05f);
							}
							else if (this.Phase == 2)
							{
								while (this.Direction == this.LastDirection)
								{
									this.Direction = UnityEngine.Random.Range(1,5);
								}
								this.LastDirection = this.Direction;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.Player.transform.localPosition = Vector3.MoveTowards(this.Player.transform.localPosition,new Vector3(0,-0.05f,0),Time.deltaTime*0.5f);
								this.Animate(this.Direction);
							}
							else if (this.Phase == 4)
							{
								Instantiate(this.DirectionalHazard[this.Direction],this.SpawnPoint.position,Quaternion.identity);
								this.Player.SlamDirection = this.Direction;
								this.Player.Slam = true;
								this.AttackTimer = 0;
								this.Phase++;
								this.Slams++;
							}
							else if (this.Phase == 5)
							{
								// Attack 24 has three parts: five slams, then an 8-second floater
								// attack, then five more slams that each start with a flash. Slams
								// is not reset between the parts, so the second part stops when
								// the count reaches 10.
								this.AttackTimer += Time.deltaTime*1.2f;
								if (this.AttackTimer > 2)
								{
									if (this.Slams < 5)
									{
										this.Phase = 2;
									}
									else if (this.AttackTimer > 3)
									{
										// Between timer values 3 and 4 this block runs every
										// frame, moving the player toward the centre and setting
										// floater mode again each frame. At 4 it spawns Enemy[26]
										// and moves on.
										this.Player.transform.localPosition = Vector3.MoveTowards(this.Player.transform.localPosition,new Vector3(0,-0.05f,0),Time.deltaTime*0.5f);
										this.OkaTorso.mainTexture = this.OkaTorsos[11];
										this.Player.BecomeFloater();
										if (this.AttackTimer > 4)
										{
											this.NewEnemy = (GameObject)Instantiate(this.Enemy[26], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
											this.NewEnemy.transform.parent = this.SpawnPoint;
											this.AttackTimer = 0;
											this.Phase++;
										}
									}
								}
							}
							else if (this.Phase == 6)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 8)
								{
									// ResizeArena increments Phase itself when the walls arrive,
									// so this step needs no Phase++ of its own.
									this.ResizeArena(0.12f);
								}
							}
							else if (this.Phase == 7)
							{
								// This spawn is not parented to SpawnPoint and not stored in
								// NewEnemy.
								Instantiate(this.Enemy[27],this.SpawnPoint.position,Quaternion.identity);
								this.AttackTimer = 0;
								this.Phase++;
							}
							else if (this.Phase == 8)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 5)
								{
									this.Phase++;
								}
							}
							else if (this.Phase == 9)
							{
								// Each slam in the second part comes back here. It snaps the
								// player and walls to set positions, sets platformer mode and
								// flashes, and the direction is chosen only after the flash has
								// ended.
								this.Player.transform.localPosition = new Vector3(0,-0.05f,0);
								this.ResizeArenaImmediately(0.05f);
								this.Player.BecomePlatformer();
								this.Phase++;
								this.Flash();
							} 
							else if (this.Phase == 10)
							{
								if (!this.Flashing)
								{
									while (this.Direction == this.LastDirection)
									{
										this.Direction = UnityEngine.Random.Range(1,5);
									}
									this.LastDirection = this.Direction;
									this.Phase++;
								}
							}
							else if (this.Phase == 11)
							{
								this.Player.transform.localPosition = Vector3.MoveTowards(this.Player.transform.localPosition,new Vector3(0,-0.05f,0),Time.deltaTime*0.5f);
								this.Animate(this.Direction);
							}
							else if (this.Phase == 12)
							{
								Instantiate(this.DirectionalHazard[this.Direction],this.SpawnPoint.position,Quaternion.identity);
								this.Player.SlamDirection = this.Direction;
								this.Player.Slam = true;
								this.AttackTimer = 0;
								this.Phase++;
								this.Slams++;
							}
							else if (this.Phase == 13)
							{
								this.AttackTimer += Time.deltaTime*1.2f;
								if (this.AttackTimer > 2)
								{
									// Returns to phase 9 rather than 10, so every slam in this
									// part starts with a flash.
									if (this.Slams < 10)
									{
										this.Player.transform.localPosition = new Vector3(0,-0.05f,0);
										this.Phase = 9;
									}
									else if (this.AttackTimer > 3)
									{
										this.OkaTorso.mainTexture = this.OkaTorsos[11];
										this.Player.BecomeFloater();
										this.NewEnemy = (GameObject)Instantiate(this.Enemy[28], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
										this.NewEnemy.transform.parent = this.SpawnPoint;
										this.AttackTimer = 0;
										this.Phase++;
									}
								}
							}
							else if (this.Phase == 14)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 10)
								{
									// Ends attack 24 by going directly to attack 25 without
									// EndTurn, so no menu appears. Player invincibility,
									// AnimThreshold at 0 and the audio fade under Silence carry
									// over into attack 25.
									this.OkaLeg.mainTexture = this.OkaLegs[1];
									this.LegMovement.enabled = false;
									this.Player.Invincible = true;
									this.AnimThreshold = 0;
									this.AttackTimer = 0;
									this.Silence = true;
									this.Phase = 1;
									this.Slams = 0;
									this.Attack++;
								}
							}
						}
						//--------//
						//PHASE 25//
						//--------//
						else if (this.Attack == 25)
						{
							if (this.Slams < 25)
							{
								if (this.Phase == 1)
								{
									// Clears two flags on each demon arm component from index 1
									// onward. It runs once, before the final run of slams.
									this.ID = 1;
									while (this.ID < this.OkaDemonArms.Length)
									{
										this.OkaDemonArms[this.ID].Resize = false;
										this.OkaDemonArms[this.ID].Grow = false;
										this.ID++;
									}
									this.Phase++;
								}
								else if (this.Phase == 2)
								{
									while (this.Direction == this.LastDirection)
									{
										this.Direction = UnityEngine.Random.Range(1,5);
									}
									this.LastDirection = this.Direction;
									this.Phase++;
								}
								else if (this.Phase == 3)
								{
									this.Player.transform.localPosition = Vector3.MoveTowards(this.Player.transform.localPosition,new Vector3(0,-0.05f,0),Time.deltaTime*0.5f);
									// With AnimThreshold starting at 0, the first wind-ups advance
									// one frame per Update. Each slam adds 0.01, so the 25th
									// wind-up takes 0.24 seconds per frame.
									this.Animate(this.Direction);
								}
								else if (this.Phase == 4)
								{
									this.Player.BecomePlatformer();
									this.Player.SlamDirection = this.Direction;
									this.Player.Slam = true;
									this.AttackTimer = 0;
									// Loops back to choosing a direction without spawning a
									// hazard, so these slams move only the player.
									this.AnimThreshold += 0.01f;
									this.Phase = 2;
									this.Slams++;
								}
							}
							else
							{
								// Five seconds after the 25th slam, the fight goes back to
								// dialogue with the player hidden. Nothing here returns to the
								// menu.
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 5)
								{
									this.UpdateSpeechBubble();
									this.Player.enabled = false;
									this.Player.gameObject.active = false;
									this.Combat = false;
								}
							}
						}
						else
						{
							// Attacks past 26 all run this short fallback attack, so the battle
							// loop can go on with no limit on turns.
							if (this.Phase == 1)
							{
								this.ResizeArena(0.05f);
							}
							else if (this.Phase == 2)
							{
								this.NewEnemy = (GameObject)Instantiate(this.Enemy[4], new Vector3(this.SpawnPoint.position.x, this.SpawnPoint.position.y, this.SpawnPoint.position.z), Quaternion.identity);
								this.NewEnemy.transform.parent = this.SpawnPoint;
								this.Phase++;
							}
							else if (this.Phase == 3)
							{
								this.AttackTimer += Time.deltaTime;
								if (this.AttackTimer > 2.5f)
								{
									this.EndTurn();
								}
							}
						}
						// Sets the camera's X and Y to random values from 0 to Intensity, so the
						// shake always pushes the camera in the positive direction. It stops once
						// Intensity has decayed to zero.
						if (this.ShakeCamera == true)
						{
							this.Intensity = Mathf.MoveTowards(this.Intensity, 0, Time.deltaTime);
							Camera.main.transform.position = new Vector3(UnityEngine.Random.Range(0f, this.Intensity), Camera.main.transform.position.y, Camera.main.transform.position.z);
							Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, UnityEngine.Random.Range(0f, this.Intensity), Camera.main.transform.position.z);
							if (this.Intensity == 0)
							{
								this.ShakeCamera = false;
							}
						}
					}
				}
				else
				{
					// The menu widens the walls to ±0.176 at one unit per second. Options are only
					// shown once the right wall is exactly at its target, which MoveTowards always
					// reaches.
					this.RightWall.localPosition = new Vector3(Mathf.MoveTowards(this.RightWall.localPosition.x, 0.176f, Time.deltaTime), this.RightWall.localPosition.y, this.RightWall.localPosition.z);
					this.LeftWall.localPosition = new Vector3(Mathf.MoveTowards(this.LeftWall.localPosition.x, -0.176f, Time.deltaTime), this.LeftWall.localPosition.y, this.LeftWall.localPosition.z);
					if (this.RightWall.localPosition.x == 0.176f)
					{
						// The enabled flag stops this block from running again each frame: the
						// turn counter and menu text change once per menu, and Dodge disables the
						// typewriter again at the end.
						if (this.MenuTypewriter.enabled != true)
						{
							this.Turn++;
							this.MenuTypewriter.mLabel.text = "* " + this.MenuLines[this.Turn];
							this.MenuTypewriter.enabled = true;
							this.MenuTypewriter.ResetToBeginning();
						}
						// The first z press finishes typing the menu line, and the next one
						// attacks. While a dodge is running, z is ignored.
						if (Input.GetKeyDown("z") && this.Dodge == false)
						{
							if (this.MenuTypewriter.Finished == true)
							{
								AudioSource.PlayClipAtPoint(this.AttackClip, this.transform.position);
								this.MenuTypewriter.mLabel.text = " ";
								this.AttackAnimation.active = true;
								this.DodgeValue = 2.5f;
								this.Dodge = true;
							}
							else
							{
								// Completes the menu line instantly, in the same way as the
								// dialogue skip.
								this.MenuTypewriter.mLabel.text = this.MenuTypewriter.mFullText;
								this.MenuTypewriter.mCurrentOffset = this.MenuTypewriter.mFullText.Length;
							}
						}
					}
					if (this.Dodge == true)
					{
						if (!this.CannotDodge)
						{
							//DODGING MOVEMENT
							if (this.DodgeIncrease == true)
							{
								// DodgeValue starts at 2.5 and rises at 10 per second until it
								// passes DodgeCeiling, which takes about 0.75 seconds at the
								// default of 10. It then falls at the same rate with no lower
								// limit.
								this.DodgeValue += Time.deltaTime*10;
								if (this.DodgeValue > this.DodgeCeiling)
								{
									this.DodgeIncrease = false;
								}
							}
							else
							{
								this.DodgeValue -= Time.deltaTime*10;
							}
							// Oka moves left by DodgeValue every frame. Once DodgeValue turns
							// negative Oka moves back right, and is clamped so X never goes above
							// 0.
							this.Oka.localPosition = new Vector3(this.Oka.localPosition.x+(this.DodgeValue*-1),this.Oka.localPosition.y,this.Oka.localPosition.z);
							if (this.Oka.localPosition.x > 0)
							{
								this.Oka.localPosition = new Vector3(0,this.Oka.localPosition.y,this.Oka.localPosition.z);
							}
							if (this.DodgePhase == 1)
							{
								this.DodgeTimer += Time.deltaTime;
								if (this.DodgeTimer > 1)
								{
									// Miss appears one second into the dodge. Phase 2 then waits
									// for Miss to become inactive, which this class never does
									// itself.
									this.Miss.active = true;
									this.DodgePhase++;
								}
							}
							else if (this.Miss.active == false)
							{
								// Resets every dodge variable to its starting value and returns to
								// dialogue with Attacked set. The next advance then starts the
								// next attack turn through the branch guarded by Attacked.
								this.Player.transform.localPosition = new Vector3(0, -0.05f, 0);
								this.MenuTypewriter.enabled = false;
								this.Player.gameObject.active = true;
								this.UpdateSpeechBubble();
								this.ShowMenu = false;
								this.Attacked = true;
								this.DodgeIncrease = true;
								this.DodgeTimer = 0;
								this.DodgeValue = 0;
								this.DodgePhase = 1;
								this.Dodge = false;
							}
						}
						else if (this.Oka.gameObject.active == true)
						{
							// One second after the attack, Oka is replaced by the defeated sprite,
							// which starts 50 units off centre, and the 9999 indicator is shown.
							this.DodgeTimer += Time.deltaTime;
							if (this.DodgeTimer > 1)
							{
								this.NineNineNineNine.active = true;
								this.MenuTypewriter.mLabel.text = string.Empty;
								// This replaces the OkaHead reference itself, so from here on
								// every later change to OkaHead's texture goes to the defeated
								// head.
								this.OkaHead = this.DefeatedOkaHead;
								this.DefeatedOka.active = true;
								this.Arena.active = false;
								this.Oka.gameObject.active = false;
								this.ShakeX = 50;
								this.OkaHead.mainTexture = this.OkaFaces[3];
								this.DefeatedOka.transform.localPosition = new Vector3(this.ShakeX,this.DefeatedOka.transform.localPosition.y,this.DefeatedOka.transform.localPosition.z);
							}
						}
						else if (this.ShakeX > 0)
						{
							// Every 0.1 seconds ShakeX drops by 5 and the side alternates: +45,
							// -40, +35, and so on down to 0. The shake settles in about one
							// second.
							this.ShakeTimer += Time.deltaTime;
							if (this.ShakeTimer > 0.1f)
							{
								this.ShakeX -= 5;
								this.DefeatedOka.transform.localPosition = new Vector3(this.ShakeX*this.Invert,this.DefeatedOka.transform.localPosition.y,this.DefeatedOka.transform.localPosition.z);
								this.ShakeTimer = 0;
								if (this.Invert == 1)
								{
									this.Invert = -1;
								}
								else
								{
									this.Invert = 1;
								}
							}
						}
						else
						{
							// DodgeTimer was paused during the shake and resumes from just over 1.
							// It takes about two more seconds before the defeat dialogue continues
							// with BattleLoop off.
							this.DodgeTimer += Time.deltaTime;
							if (this.DodgeTimer > 3)
							{
								this.UpdateSpeechBubble();
								this.BattleLoop = false;
								this.ShowMenu = false;
								this.Attacked = true;
								this.Dodge = false;
							}
						}
					}
				}
			}
			else
			{
				// Finished freezes the screen dark. While not finished, the screen fades in at one
				// unit per second, or a flash runs.
				if (this.Finished == false)
				{
					if (this.Flashing == false)
					{
						this.Darkness.color = new Color(this.Darkness.color.r, this.Darkness.color.g, this.Darkness.color.b, Mathf.MoveTowards(this.Darkness.color.a, 0, Time.deltaTime));
					}
					else
					{
						// A flash keeps the screen black for half a second with the music muted
						// and its pitch at zero. It then clears the screen in one frame, plays the
						// flash sound again and restores the audio.
						this.FlashTimer = Mathf.MoveTowards(this.FlashTimer, 0.5f, Time.deltaTime);
						if (this.FlashTimer == 0.5f)
						{
							AudioSource.PlayClipAtPoint(this.FlashClip, this.transform.position);
							this.Darkness.color = new Color(this.Darkness.color.r, this.Darkness.color.g, this.Darkness.color.b, 0);
							this.Flashing = false;
							this.audio.volume = 1;
							this.audio.pitch = 1;
							this.FlashTimer = 0;
						}
					}
				}
				// After the ending, the last line stays up for six seconds before the closing
				// screen replaces it.
				if (this.SpeechBubble.active == true)
				{
					this.EndTimer += Time.deltaTime;
					if (this.EndTimer > 6)
					{
						this.SpeechBubble.active = false;
						this.Yanderetale.active = true;
					}
				}
			}
			// The transformation runs on its own timer. After 0.2 seconds Oka is held at Y 149.
			// After 5 seconds the transformed textures and demon arms come on once, and Oka eases
			// back toward Y 5. At 10 seconds the next line begins.
			if (this.Transforming == true)
			{
				this.TransformTimer += Time.deltaTime;
				if (this.TransformTimer > 10)
				{
					this.LegMovement.enabled = true;
					this.Transforming = false;
					this.UpdateSpeechBubble();
				}
				else if (this.TransformTimer > 5)
				{
					// Testing the texture makes the swap happen once, even though this block runs
					// every frame from 5 to 10 seconds.
					if (this.OkaTorso.mainTexture != this.OkaTorsos[11])
					{
						this.OkaTorso.mainTexture = this.OkaTorsos[11];
						this.OkaLeg.mainTexture = this.OkaLegs[2];
						this.TorsoMovement.m_Speed = 1;
						this.TorsoMovement.enabled = true;
						this.HeadMovement.enabled = true;
						this.ID = 1;
						while (this.ID < this.OkaDemonArms.Length)
						{
							this.OkaDemonArms[this.ID].enabled = true;
							this.ID++;
						}
					}
					this.Oka.localPosition = new Vector3(this.Oka.localPosition.x, Mathf.Lerp(this.Oka.localPosition.y, 5, Time.deltaTime), this.Oka.localPosition.z);
				}
				else if (this.TransformTimer > 0.2f)
				{
					this.Oka.localPosition = new Vector3(this.Oka.localPosition.x, 149, this.Oka.localPosition.z);
				}
			}
			// EndTimer keeps counting from where the speech bubble stage left it, just past 6. The
			// win screen therefore appears about four seconds after the closing screen, and any
			// key then quits.
			if (this.Yanderetale.active == true)
			{
				this.EndTimer += Time.deltaTime;
				if (this.EndTimer > 10)
				{
					this.YouWin.active = true;
					if (Input.anyKeyDown)
					{
						Application.Quit();
					}
				}
			}
		}
		else
		{
			// The lose sequence runs in time windows: the heart breaks between 1 and 2 seconds,
			// the player disappears between 2 and 3, the music and fade-in run between 5 and 7.4,
			// and input is read after 7.4. Nothing happens in the gaps at the window edges.
			this.GameOverTimer += Time.deltaTime;
			if (this.GameOverTimer > 1 && this.GameOverTimer < 2)
			{
				// The texture test makes the sound and texture swap happen once in the window
				// instead of every frame.
				if (this.Player.MyRenderer.material.mainTexture != this.Player.HeartbrokenTexture)
				{
					AudioSource.PlayClipAtPoint(this.HeartbreakClip, this.transform.position);
					this.Player.MyRenderer.material.mainTexture = this.Player.HeartbrokenTexture;
					this.Player.BecomeFloater();
				}
			}
			else if (this.GameOverTimer > 2 && this.GameOverTimer < 3)
			{
				if (this.Player.gameObject.active == true)
				{
					Instantiate(this.HeartbreakEffect, this.Player.transform.position, Quaternion.identity);
					this.Player.gameObject.active = false;
				}
			}
			else if (this.GameOverTimer > 5 && this.GameOverTimer < 7.4f)
			{
				// Starts the game-over music only if nothing is playing. GameOver stopped the
				// audio, so this starts the track once.
				if (!this.audio.isPlaying)
				{
					this.audio.clip = this.GameOverMusic;
					this.audio.volume = 1;
					this.audio.Play();
				}
				this.Heartbroken.color = new Color(this.Heartbroken.color.r, this.Heartbroken.color.g, this.Heartbroken.color.b, Mathf.MoveTowards(this.Heartbroken.color.a, 1, Time.deltaTime));
			}
			else if (this.GameOverTimer > 7.4f)
			{
				// Either key lowers the alpha slightly, which pushes it below the threshold tested
				// below and starts the full fade out. Escape also sets the program to quit instead
				// of reloading.
				if (Input.GetKeyDown("z"))
				{
					this.Heartbroken.color = new Color(this.Heartbroken.color.r, this.Heartbroken.color.g, this.Heartbroken.color.b, this.Heartbroken.color.a - (Time.deltaTime * 2));
					this.YouLose.active = false;
					this.Silence = true;
				}
				if (Input.GetKeyDown("escape"))
				{
					this.Heartbroken.color = new Color(this.Heartbroken.color.r, this.Heartbroken.color.g, this.Heartbroken.color.b, this.Heartbroken.color.a - (Time.deltaTime * 2));
					this.YouLose.active = false;
					this.Silence = true;
					this.Quit = true;
				}
				// Below the threshold, the image fades out over about a second; at exactly zero
				// the scene reloads, or the program quits after escape. Otherwise the lose prompt
				// is shown and input is awaited.
				if (this.Heartbroken.color.a < 0.99607843f)
				{
					this.Heartbroken.color = new Color(this.Heartbroken.color.r, this.Heartbroken.color.g, this.Heartbroken.color.b, Mathf.MoveTowards(this.Heartbroken.color.a, 0, Time.deltaTime));
					if (this.Heartbroken.color.a == 0)
					{
						if (this.Quit == false)
						{
							Application.LoadLevel(Application.loadedLevel);
						}
						else
						{
							Application.Quit();
						}
					}
				}
				else
				{
					this.YouLose.active = true;
				}
			}
		}
		// Fades the music by one unit of volume per second while Silence is set. SpecialCase sets
		// and clears Silence at story points.
		if (this.Silence == true)
		{
			this.audio.volume -= Time.deltaTime;
		}
		// n toggles both post effects together, using the bloom state to decide, so they stay in
		// step.
		if (Input.GetKeyDown("n"))
		{
			if (this.BloomEffect.enabled == false)
			{
				this.BloomEffect.enabled = true;
				this.VignettingEffect.enabled = true;
			}
			else 
			{
				this.BloomEffect.enabled = false;
				this.VignettingEffect.enabled = false;
			}
		}
	}

	/// <summary>
	/// Applies the end state of the transformation sequence at once for the cutscene skip:
	/// transformed textures, the demon face, all movement scripts and the arms. The cutscene music
	/// starts at 35 seconds, the same mark the normal path waits for before combat.
	/// </summary>
	public virtual void QuickTransformation ()
	{
		this.OkaTorso.mainTexture = this.OkaTorsos[11];
		this.OkaHead.mainTexture = this.OkaFaces[4];
		this.OkaLeg.mainTexture = this.OkaLegs[2];
		this.TorsoMovement.enabled = true;
		this.HeadMovement.enabled = true;
		this.LegMovement.enabled = true;
		this.TorsoMovement.m_Speed = 1;
		this.ID = 1;
		while (this.ID < this.OkaDemonArms.Length)
        {
            this.OkaDemonArms[this.ID].enabled = true;
            this.ID++;
        }
		this.Typewriter.audio.clip = this.DemonVoice;
		this.audio.clip = this.CutsceneMusic;
		this.audio.time = 35;
		this.audio.Play();
	}

	/// <summary>
	/// Advances the dialogue one line. Text speed and voice volume are reset to defaults before
	/// SpecialCase runs, so the special cases can override them for this line. The text is set only
	/// after CurrentLine has been incremented, and the face is chosen through OkaFaceIDs.
	/// </summary>
	public virtual void UpdateSpeechBubble ()
	{
		this.SpeechBubble.active = true;
		this.Typewriter.charsPerSecond = 20;
		this.Typewriter.audio.volume = 1;
		this.CurrentLine++;
		this.SpecialCase();
		this.Typewriter.mLabel.text = this.OkaLines[this.CurrentLine];
		this.Typewriter.ResetToBeginning();
		// Runs after SpecialCase, so any face SpecialCase sets is replaced by the mapped face for
		// the new line.
		this.OkaHead.mainTexture = this.OkaFaces[this.OkaFaceIDs[this.CurrentLine]];
	}

	/// <summary>
	/// Story events keyed on the line just reached: the first attack, music changes, the cutscene,
	/// the transformation and the ending. Lines not listed change nothing.
	/// </summary>
	public virtual void SpecialCase ()
	{
		if (this.CurrentLine == 3)
		{
			this.Typewriter.charsPerSecond = 15;
			this.SpeechBubble.active = false;
			this.Typewriter.audio.volume = 0;
			this.Oka.localPosition = new Vector3(this.Oka.localPosition.x, 5, this.Oka.localPosition.z);
			this.Arena.active = true;
			this.FirstAttack = true;
			this.Timer = 0;
			this.Attack++;
			this.RightWall.localPosition = new Vector3(0.05f, this.RightWall.localPosition.y, this.RightWall.localPosition.z);
			this.LeftWall.localPosition = new Vector3(-0.05f, this.LeftWall.localPosition.y, this.LeftWall.localPosition.z);
			this.audio.Stop();
			this.Flash();
		}
		else if (this.CurrentLine == 5)
		{
			// From here each advance goes into the menu or attack turns instead of the next line.
			this.BattleLoop = true;
		}
		else if (this.CurrentLine == 18)
		{
			this.BattleLoop = false;
			this.Silence = true;
		}
		else if (this.CurrentLine == 20)
		{
			this.audio.clip = this.Peace;
			this.audio.volume = 1;
			this.audio.Play();
			this.Silence = false;
		}
		else if (this.CurrentLine == 33)
		{
			PlayerPrefs.SetInt("CanSkip2", 1);
			this.BattleLoop = true;
		}
		else if (this.CurrentLine == 34)
		{
			this.audio.clip = this.CutsceneMusic;
			this.audio.volume = 1;
			this.audio.Play();
			this.BattleLoop = false;
			this.Cutscene = true;
			this.Silence = false;
		}
		else if (this.CurrentLine == 39 || this.CurrentLine == 40 || this.CurrentLine == 41)
		{
			this.Typewriter.audio.clip = this.DemonVoice;
			this.TorsoMovement.enabled = false;
			this.HeadMovement.enabled = false;
			this.Typewriter.charsPerSecond = 10;
			if (this.CurrentLine == 41)
			{
				this.TimeToTransform = true;
			}
		}
		else if (this.CurrentLine == 42)
		{
			this.BattleLoop = true;
		}
		else if (this.CurrentLine == 52)
		{
			this.OkaTorso.mainTexture = this.OkaTorsos[1];
			this.Typewriter.audio.clip = this.OkaVoice;
			this.Typewriter.charsPerSecond = 15;
			this.CannotDodge = true;
			this.Silence = true;
		}
		else if (this.CurrentLine == 53)
		{
			this.BattleLoop = false;
		}
		else if (this.CurrentLine == 70)
		{
			this.Typewriter.charsPerSecond = 10;
			this.Typewriter.audio.volume = 0;
			this.Darkness.color = new Color(this.Darkness.color.r, this.Darkness.color.g, this.Darkness.color.b, 1);
			this.Finished = true;
		}
	}

	/// <summary>
	/// Starts a flash. The screen goes fully dark and the music is muted with pitch 0. Update's
	/// fade branch times the half-second flash, then clears the screen and restores the audio, and
	/// Flashing tells the attack scripts when it has finished.
	/// </summary>
	public virtual void Flash ()
	{
		this.Darkness.color = new Color(this.Darkness.color.r, this.Darkness.color.g, this.Darkness.color.b,1);
		this.audio.volume = 0;
		this.audio.pitch = 0;
		this.FlashTimer = 0;
		this.Flashing = true;
		AudioSource.PlayClipAtPoint(this.FlashClip, this.transform.position);
	}

	/// <summary>
	/// Starts combat from dialogue. The current Attack and Phase values decide which script runs.
	/// </summary>
	public virtual void EnterCombat ()
	{
		this.SpeechBubble.active = false;
		this.Player.enabled = true;
		this.Combat = true;
	}

	/// <summary>
	/// Plays a three-frame torso wind-up for one of four directions, one frame every AnimThreshold
	/// seconds. It increments Phase after the third frame, so callers just call it every frame
	/// until the phase changes. With the default 0.1, frame 1 draws at once, frame 2 after 0.1
	/// seconds, and frame 3 after 0.2 seconds, when Phase advances.
	/// </summary>
	public virtual void Animate (int Direction)
	{
		// MoveTowards lands exactly on the threshold, so the equality test is reliable, including
		// a threshold of 0, which advances a frame on every call.
		this.AnimTimer = Mathf.MoveTowards(this.AnimTimer, this.AnimThreshold, Time.deltaTime);
		if (this.AnimTimer == this.AnimThreshold)
		{
			this.ChangeSprite = true;
			this.AnimTimer = 0;
			this.Frame++;
		}
		// Draws only when the frame changes. The head shows face 3 only while the leg movement is
		// disabled.
		if (this.ChangeSprite == true)
		{
			if (this.LegMovement.enabled == false)
			{
				this.OkaHead.mainTexture = this.OkaFaces[3];
			}
			if (Direction == 1)
			{
				if (this.Frame == 1)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[2];
				}
				else if (this.Frame == 2)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[3];
				}
				else if (this.Frame == 3)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[4];
				}
			}
			else if (Direction == 2)
			{
				if (this.Frame == 1)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[2];
				}
				else if (this.Frame == 2)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[5];
				}
				else if (this.Frame == 3)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[6];
				}
			}
			else if (Direction == 3)
			{
				if (this.Frame == 1)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[2];
				}
				else if (this.Frame == 2)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[7];
				}
				else if (this.Frame == 3)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[8];
				}
			}
			else if (Direction == 4)
			{
				if (this.Frame == 1)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[2];
				}
				else if (this.Frame == 2)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[9];
				}
				else if (this.Frame == 3)
				{
					this.OkaTorso.mainTexture = this.OkaTorsos[10];
				}
			}
			this.ChangeSprite = false;
		}
		// Frame 0 draws no torso texture, so the next wind-up keeps the previous pose until its
		// first tick sets Frame back to 1.
		if (this.Frame == 3)
		{
			this.ChangeSprite = true;
			this.Frame = 0;
			this.Phase++;
		}
	}

	/// <summary>
	/// Moves both walls toward ±Target at one unit per second. When the right wall arrives, it
	/// enables the player and advances Phase, so a caller stays on that step until the resize
	/// finishes. From the menu width of 0.176, reaching 0.12 takes about 0.056 seconds.
	/// </summary>
	public virtual void ResizeArena (float Target)
	{
		this.RightWall.localPosition = new Vector3(Mathf.MoveTowards(this.RightWall.localPosition.x, Target, Time.deltaTime), this.RightWall.localPosition.y, this.RightWall.localPosition.z);
		this.LeftWall.localPosition = new Vector3(Mathf.MoveTowards(this.LeftWall.localPosition.x, -1 * Target, Time.deltaTime), this.LeftWall.localPosition.y, this.LeftWall.localPosition.z);
		// Only the right wall is tested. Both walls move at the same speed toward mirrored
		// targets, so they arrive together when they started mirrored.
		if (this.RightWall.localPosition.x == Target)
		{
			this.Player.enabled = true;
			this.Phase++;
		}
	}

	/// <summary>
	/// Sets the walls to their positions in one step, with no Phase change and no player enable.
	/// Callers handle both themselves.
	/// </summary>
	public virtual void ResizeArenaImmediately (float Target)
	{
		this.RightWall.localPosition = new Vector3(Target, this.RightWall.localPosition.y, this.RightWall.localPosition.z);
		this.LeftWall.localPosition = new Vector3(Target * -1, this.LeftWall.localPosition.y, this.LeftWall.localPosition.z);
	}

	/// <summary>
	/// Returns from an attack to the menu. It hides and disables the player and clears the
	/// per-attack timer and slam count. Attack and Phase are left as they are until the next turn
	/// starts.
	/// </summary>
	public virtual void EndTurn ()
	{
		this.Player.enabled = false;
		this.Player.gameObject.active = false;
		this.ShowMenu = true;
		this.Combat = false;
		this.AttackTimer = 0;
		this.Slams = 0;
	}

	/// <summary>
	/// Switches Update into the lose sequence. It hides the arena, the HUD, Oka, the spawn point
	/// and the demon arms from index 1, stops the music, and detaches the player so it stays
	/// visible while its parent objects are hidden.
	/// </summary>
	public virtual void GameOver ()
	{
		this.ID = 1;
		while (this.ID < this.OkaDemonArms.Length)
		{
			this.OkaDemonArms[this.ID].gameObject.active = false;
			this.ID++;
		}
		// Detaching comes before the parent objects are deactivated, so the player is not hidden
		// with them and can still play the heartbreak steps.
		this.Player.transform.parent = null;
		this.SpawnPoint.gameObject.active = false;
		this.Oka.gameObject.active = false;
		this.Player.enabled = false;
		this.Arena.active = false;
		this.HUD.active = false;
		this.audio.Stop();
		this.GameOverSequence = true;
	}
}
