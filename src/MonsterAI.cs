/*
 * Drives one pooled enemy. REPLAY_N scales its stats for a level and restarts it in the emerge
 * stage. Update steps an animation-timed stage machine and picks a MovementMode, which FixedUpdate
 * turns into Rigidbody forces. Stage, counter, CCU, MovementMode and AttackTimeN are shared by all
 * methods, and hits, collisions and triggers rewrite them to cut attacks short, end charges or
 * start death. takeDamage lowers HP, shows the OnGUI health bar and, at zero, drops loot and
 * reports the kill; ten seconds later RE_SummonPond passes the object to GamePool.
 */
using System;
using UnityEngine;

#pragma warning disable 219
#pragma warning disable 109
[Serializable]
public class MonsterAI : MonoBehaviour {

	/// <summary>
	/// Selects the variant through the switches below: 0 lunges, 1 and 3 fire MS01, 6 fires MS03 or
	/// MS05, 4 charges after its attack, 2 destroys itself when in range and fires MS02 as it dies
	/// (3 also fires MS04 then), and 5 never attacks and hurts only by contact through an attack
	/// collider left open.
	/// </summary>
	public int AI;
	
	public String Name;
	
	public float HPMAX;
	
	public float Attack;
	
	public float Speed;
	
	/// <summary>
	/// Seconds between attacks, measured on AttackTimeN; a charge also ends AttackTime + 2 seconds
	/// after its attack began.
	/// </summary>
	public float AttackTime;
	
	/// <summary>
	/// Compared with the squared distance to the player, so a value of 9 triggers attacks within 3
	/// units.
	/// </summary>
	public float AttackDistance;
	
	public Vector2 MoneyMax;
	
	/// <summary>
	/// Percent chance of a coin drop, rolled against 0 to 100; REPLAY_N copies it to StrMoney_NU
	/// with a level bonus.
	/// </summary>
	public float Money_NU;
	
	/// <summary>
	/// Percent chance of a supply drop; a roll at or below it succeeds, so even 0 hits once in 101
	/// rolls.
	/// </summary>
	public float Supply_NU;
	
	/// <summary>
	/// The Str fields hold the level-scaled copies made by REPLAY_N, so the public values stay as
	/// the unscaled base.
	/// </summary>
	private float StrHPMAX;
	
	private float StrAttack;
	
	private Vector2 StrMoneyMax;
	
	private float StrMoney_NU;
	
	/// <summary>
	/// Time since the last accepted hit; takeDamage accepts a new hit only once this reaches 0.1 s.
	/// </summary>
	private float InvincibleTimeN;
	
	private int MovementMode;
	
	private bool DeathSwitch;
	
	private int Level;
	
	public Texture[] WalkTexture;
	
	public Texture[] ClimbsTexture;
	
	public Texture[] AttackTexture;
	
	public Texture[] DeathTexture;
	
	/// <summary>
	/// Index of the next animation frame; a frame is shown once counter reaches its index, so frame
	/// k appears about k/5 or k/6 s into a stage.
	/// </summary>
	private int CCU;
	
	private float DelayEnd;
	
	private bool DelayEndSwitch;
	
	public Vector3 dir;
	
	private AudioClip[] Sound;
	
	private float HP;
	
	private GameObject AttackCollider;
	
	private float AttackTimeN;
	
	/// <summary>
	/// 0 walk, 1 attack, 2 dying, 3 emerging after REPLAY_N, 99 short pause after an attack; only 0
	/// and 1 chase the player.
	/// </summary>
	private int Stage;
	
	private bool SprintSwitch;
	
	private Vector3 Sprint;
	
	/// <summary>
	/// Passed to every bullet; x carries the attack boost from REPLAY_N and the other parts are
	/// zero.
	/// </summary>
	private Vector4 GeA;
	
	private float distance;
	
	private float zdistance;
	
	private float counter;
	
	private float colorCounter;
	
	private GameObject target;
	
	private float InjuredRepel;
	
	/// <summary>
	/// True while localScale.x is negated to face a target on the +x side.
	/// </summary>
	private bool mainTexturenegative;
	
	private float Enemy_Distance_N;
	
	private bool AttackSwitch;
	
	private float npcHeight;
	
	private Camera camera1;
	
	private Texture2D blood_red;
	
	private Texture2D blood_black;
	
	private bool Draw_Rotate;
	
	private float Draw_Time;
	
	private float Display_width;
	
	private float Display_High;
	
	private GameObject Enemy;
	
	private GamePool gamePool;
	
	private bool isGround;
	
	/// <summary>
	/// False while paused; Update then runs only its death and invincibility checks.
	/// </summary>
	private bool TimeoutSwitch;

	public MonsterAI()
	{
		Sound = new AudioClip[4];
		// 99 lets the first attack start at once instead of waiting AttackTime.
		AttackTimeN = 99;
		Display_width = 21;
		Display_High = 4;
		TimeoutSwitch = true;
	}

	/// <summary>
	/// Each threshold overwrites the one before, so the highest reached wins: level 35 gives HP ×5
	/// and attack ×1.6, turning HPMAX 100 into 500 and Attack 10 into 16.
	/// </summary>
	public virtual void  REPLAY_N (int LevelN)
	{
		Level = LevelN;
		float ST_HPBOOST_N = 0;
		float ST_ATTACKBOOST_N = 0;
		if (LevelN >= 10) {
			ST_HPBOOST_N = 1;
			ST_ATTACKBOOST_N = 0.3f;
		}
		if (LevelN >= 20) {
			ST_HPBOOST_N = 1.5f;
			ST_ATTACKBOOST_N = 0.45f;
		}
		if (LevelN >= 30) {
			ST_HPBOOST_N = 4;
			ST_ATTACKBOOST_N = 0.6f;
		}
		if (LevelN >= 40) {
			ST_HPBOOST_N = 5;
			ST_ATTACKBOOST_N = 0.7f;
		}
		if (LevelN >= 50) {
			ST_HPBOOST_N = 7;
			ST_ATTACKBOOST_N = 0.8f;
		}
		if (LevelN >= 60) {
			ST_HPBOOST_N = 9;
			ST_ATTACKBOOST_N = 0.95f;
		}
		if (LevelN >= 70) {
			ST_HPBOOST_N = 10;
			ST_ATTACKBOOST_N = 1.1f;
		}
		if (LevelN >= 80) {
			ST_HPBOOST_N = 12.5f;
			ST_ATTACKBOOST_N = 1.3f;
		}
		if (LevelN >= 90) {
			ST_HPBOOST_N = 14;
			ST_ATTACKBOOST_N = 2;
		}
		if (LevelN >= 100) {
			ST_HPBOOST_N = 17.75f;
			ST_ATTACKBOOST_N = 3;
		}
		StrHPMAX = HPMAX;
		StrHPMAX += StrHPMAX * ST_HPBOOST_N;
		HP = StrHPMAX;
		StrAttack = Attack;
		StrAttack += StrAttack * ST_ATTACKBOOST_N;
		StrMoneyMax = MoneyMax;
		StrMoney_NU = Money_NU;
		{
			// Adds 3 per full 20 levels: level 65 counts 65, 45, 25 and adds 9; below 20 it adds
			// nothing.
			for (int NUMBER_S = LevelN; NUMBER_S >= 20; NUMBER_S -= 20) {
				StrMoney_NU += 3;
			}
		}
		Stage = 3;
		SprintSwitch = false;
		transform.GetComponent<Renderer>().material.color = Color.white;
		if (MovementMode != 5) {
			MovementMode = 5;
		}
		DeathSwitch = false;
		counter = 0;
		CCU = 1;
		GetComponent<Renderer>().material.mainTexture = ClimbsTexture[0];
		HP = StrHPMAX;
		AttackTimeN = 99;
		// The attack child is looked up once; on every respawn it is woken (an inactive object
		// gets no message) to take the new StrAttack, which closes it again.
		if (AttackCollider == null) {
			foreach (Transform T_MA_TEMP in transform) {
				if (T_MA_TEMP.name == "AttackCollider") {
					AttackCollider = T_MA_TEMP.gameObject;
				}
			}
		}
		AttackCollider.active = true;
		AttackCollider.SendMessage("GetAttack", StrAttack);
		// Only AI 5 keeps the attack collider open between attacks; the others open it only while
		// attacking.
		if (AI != 5) {
			AttackCollider.active = false;
		} else {
			AttackCollider.active = true;
		}
		GeA.x = ST_ATTACKBOOST_N;
		GeA.y = 0;
		GeA.z = 0;
		GeA.w = 0;
		if (Sound[0] == null) {
			Sound[0] = (AudioClip)Resources.Load("Sound010", typeof(AudioClip));
		}
		// Integer Range excludes 10, so the sound plays on one spawn in nine.
		if (UnityEngine.Random.Range(1, 10) == 1) {
			GetComponent<AudioSource>().PlayOneShot(Sound[0]);
		}
	}

	public virtual void  OnPauseGame (bool OPG)
	{
		// OPG false freezes Update's logic; either way the body is stopped, and on resume Update
		// sets walking again in stage 0.
		TimeoutSwitch = OPG;
		if (MovementMode != 5) {
			MovementMode = 5;
		}
	}

	public virtual void  Start ()
	{
		this.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
		// REPLAY_N also loads Sound[0] when it is still null, so it is there even if REPLAY_N runs
		// first.
		Sound[0] = (AudioClip)Resources.Load("Sound010", typeof(AudioClip));
		Sound[1] = (AudioClip)Resources.Load("Sound009", typeof(AudioClip));
		Sound[2] = (AudioClip)Resources.Load("Sound008", typeof(AudioClip));
		Sound[3] = (AudioClip)Resources.Load("Sound014", typeof(AudioClip));
		gamePool = GameObject.FindObjectOfType<GamePool>();
		target = GameObject.Find("Player");
		// AttackCollider is assigned only in REPLAY_N, so for AI 5 this call needs REPLAY_N to
		// have run before Start.
		if (AI == 5) {
			AttackCollider.SendMessage("DoNotClose");
		}
		blood_red = (Texture2D)Resources.Load("GI0029", typeof(Texture));
		blood_black = (Texture2D)Resources.Load("GI0028", typeof(Texture));
		camera1 = GameObject.Find("Main Camera").GetComponent<Camera>();
		float ST_NPC_TSIZE_S = GetComponent<Collider>().bounds.size.y;
		float ST_NPC_TSCALE_S = transform.localScale.y;
		// Collider height times scale y plus one unit; OnGUI raises the health bar by this much
		// above the position.
		npcHeight = (ST_NPC_TSIZE_S * ST_NPC_TSCALE_S) + 1;
		Enemy = GameObject.Find("Enemy");
	}

	/// <summary>
	/// MovementMode picks the force mode: 1 walk, 2 and 4 charge along the stored Sprint vector, 3
	/// lunge, 5 hold still. Case 6 computes a value but applies nothing.
	/// </summary>
	public virtual void  FixedUpdate ()
	{
		switch (MovementMode)
		{
			case 1:
				GetComponent<Rigidbody>().AddForce(dir * Speed);
				break;
			case 2:
				GetComponent<Rigidbody>().AddForce(Sprint * Speed * 5);
				break;
			case 3:
				GetComponent<Rigidbody>().AddForce(dir * Speed * 15);
				break;
			case 4:
				GetComponent<Rigidbody>().AddForce(Sprint * Speed * 3.5f);
				break;
			case 5:
				GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				break;
			case 6:
				Vector3 v_MA_TEMP = GetComponent<Rigidbody>().velocity * 0.5f;
				break;
		}
	}

	public virtual void  Update ()
	{
		// Keeps a dead monster in stage 2 if Stage is moved away before it is pooled, restarting
		// the death frames from index 0.
		if (DeathSwitch == true && Stage != 2) {
			Stage = 2;
			CCU = 0;
			counter = 0;
			GetComponent<Renderer>().material.mainTexture = WalkTexture[0];
		}
		if (InvincibleTimeN <= 0.1f) {
			InvincibleTimeN += Time.deltaTime * 1;
		}
		if (TimeoutSwitch == true) {

			if (Stage != 2) {
				Vector3 V_MA = transform.position;
				// Height follows depth: z = 100 gives y = 0.49 and z = -100 gives 0.51.
				V_MA.y = (-transform.position.z / 10000) + 0.5f;
				transform.position = V_MA;
			} else {
				Vector3 V_MA = transform.localPosition;
				V_MA.y = 2.6f;
				transform.localPosition = V_MA;
			}
			AttackTimeN += Time.deltaTime * 1;
			// With AttackTime 3 the charge stops once AttackTimeN reaches 5.
			if (SprintSwitch == true && AttackTimeN >= AttackTime + 2) {
				SprintSwitch = false;
			}
			// Frames advance at 5 per second while dying or emerging and 6 per second otherwise.
			if (Stage == 3 || Stage == 2) {
				counter += Time.deltaTime * 5;
			} else {
				counter += Time.deltaTime * 6;
			}
			// Stage 99 is a short pause after an attack; after 0.25 s the monster returns to
			// walking, unless it was killed in the pause.
			if (DelayEndSwitch == true) {
				DelayEnd += Time.deltaTime * 1;
				if (DelayEnd >= 0.25f) {
					if (Stage == 99) Stage = 0;
					DelayEnd = 0;
					DelayEndSwitch = false;
				}
			}

			distance = target.transform.position.x - transform.position.x;
			zdistance = target.transform.position.z - transform.position.z;
			if (distance < 0) {
				distance *= -1;
			}
			if (zdistance < 0) {
				zdistance *= -1;
			}
			if (target != null && Stage < 2) {
				if (SprintSwitch == false) {
					dir = target.transform.position - transform.position;
					// Squared distance, refreshed only when not charging, so the range test below
					// uses the last value before a charge.
					Enemy_Distance_N = dir.sqrMagnitude;
					if (dir.x > 0 && mainTexturenegative == false) {
						mainTexturenegative = true;
						Vector3 VBA_TEMP = transform.localScale;
						VBA_TEMP.x = -transform.localScale.x;
						transform.localScale = VBA_TEMP;
					}
					if (dir.x < 0 && mainTexturenegative == true) {
						mainTexturenegative = false;
						Vector3 VBA_TEMP = transform.localScale;
						VBA_TEMP.x = Mathf.Abs(transform.localScale.x);
						transform.localScale = VBA_TEMP;
					}
					dir = dir.normalized;
					// Set again every frame in stage 0, so a stop from the end of a walk cycle
					// lasts only until the next frame.
					if (Stage == 0 && MovementMode != 1) {
						MovementMode = 1;
					}
				} else {
					// A charge runs on mode 4 (3.5×) through the 0.25 s of stage 99, then on mode
					// 2 (5×) once stage 0 resumes.
					if (MovementMode != 2) {
						MovementMode = 2;
					}
				}
				// An attack starts only when cooled down, not charging and inside the squared
				// range; AI 5 never enters stage 1 here.
				if (SprintSwitch == false && AttackTimeN >= AttackTime && Enemy_Distance_N <= AttackDistance) {
					if (AI == 2) {
						// AI 2 kills itself with 9999 damage; its last death frame then fires
						// MS02.
						takeDamage(new Vector2(9999, 0));
					} else {
						if (AI != 5) {
							counter = 0;
							CCU = 0;
							AttackTimeN = 0;
							Stage = 1;
							switch (AI)
							{
								case 0:
									// Only AI 0 and 4 open the melee collider here; the shooters
									// rely on bullets.
									AttackCollider.active = true;
									break;
								case 4:
									AttackCollider.active = true;
									break;
							}
						}
					}
				}
			}
			// takeDamage zeroes AttackTimeN on death, so the body stops 0.25 s after dying and is
			// pooled at 10 s.
			if (Stage == 2) {
				if (AttackTimeN >= 0.25f) {
					if (MovementMode != 5) {
						MovementMode = 5;
					}
				}
				if (AttackTimeN >= 10) {
					// Called on every frame after that while Stage stays 2 and the object stays
					// active.
					RE_SummonPond();
				}
			}
			switch (Stage)
			{
				case 0:
					if (counter >= CCU) {
						if (GetComponent<Renderer>().material.mainTexture != WalkTexture[CCU]) {
							GetComponent<Renderer>().material.mainTexture = WalkTexture[CCU];
							if (CCU < WalkTexture.Length - 1) {
								CCU++;
							} else {
								// At the end of a walk cycle AI 0, 1 and 6 stop and AI 2 takes
								// mode 6, which applies no force; the cycle restarts at frame 0.
								switch (AI)
								{
									case 0:
										if (MovementMode != 5) {
											MovementMode = 5;
										}
										break;
									case 1:
										if (MovementMode != 5) {
											MovementMode = 5;
										}
										break;
									case 6:
										if (MovementMode != 5) {
											MovementMode = 5;
										}
										break;
									case 2:
										if (MovementMode != 6) {
											MovementMode = 6;
										}
										break;
								}
								counter = 0;
								CCU = 0;
								Stage = 0;
							}
						}
					}
					break;
				case 1:
					if (AI != 5) {
						if (counter >= CCU) {
							if (GetComponent<Renderer>().material.mainTexture != AttackTexture[CCU]) {
								GetComponent<Renderer>().material.mainTexture = AttackTexture[CCU];
								if (CCU < AttackTexture.Length - 1) {
									// counter >= 0 always holds, so this runs on every non-final
									// attack frame, while the >= 1 and >= 2 blocks join from
									// frames 1 and 2; with four attack textures a shooter fires on
									// frames 1 and 2, with three only on frame 1.
									if (counter >= 0) {
										switch (AI)
										{
											case 1:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												break;
											case 4:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												transform.GetComponent<Renderer>().material.color = Color.yellow;
												break;
											case 3:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												break;
											case 6:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												break;
										}
									}
									if (counter >= 1) {
										switch (AI)
										{
											case 0:
												// AI 0 lunges with 15× force from frame 1 until the
												// frame-2 block stops it.
												if (MovementMode != 3) {
													MovementMode = 3;
												}
												break;
											case 1:
												gamePool.PL_Bullet("MS01", transform.position, new Vector3(-90, transform.localEulerAngles.z + 180, 0), GeA, target);
												break;
											case 4:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												transform.GetComponent<Renderer>().material.color = Color.white;
												break;
											case 6:
												// Objects named M008(Clone) fire MS05 and other AI 6
												// monsters MS03; every bullet is aimed from the
												// sprite's z rotation and gets GeA and the player.
												if (transform.name == "M008(Clone)") {
													gamePool.PL_Bullet("MS05", transform.position, new Vector3(-90, transform.localEulerAngles.z + 180, 0), GeA, target);
												} else {
													gamePool.PL_Bullet("MS03", transform.position, new Vector3(-90, transform.localEulerAngles.z + 180, 0), GeA, target);
												}
												break;
											case 3:
												gamePool.PL_Bullet("MS01", transform.position, new Vector3(-90, transform.localEulerAngles.z + 180, 0), GeA, target);
												break;
										}
									}
									if (counter >= 2) {
										if (MovementMode != 5) {
											MovementMode = 5;
										}
										switch (AI)
										{
											case 4:
												if (MovementMode != 5) {
													MovementMode = 5;
												}
												transform.GetComponent<Renderer>().material.color = Color.yellow;
												break;
										}
									}
									CCU++;
								} else {
									// Last attack frame: close the collider and pause in stage 99
									// for 0.25 s before walking again.
									if (MovementMode != 5) {
										MovementMode = 5;
									}
									Stage = 99;
									DelayEndSwitch = true;
									counter = 0;
									CCU = 0;
									AttackCollider.active = false;
									switch (AI)
									{
										case 4:
											// Sprint is the raw vector to the player, not
											// normalized, so a target 4 units away pushes four
											// times harder than one 1 unit away; takeDamage
											// ignores hits until the charge ends.
											Sprint = target.transform.position - transform.position;
											if (MovementMode != 4) {
												MovementMode = 4;
											}
											transform.GetComponent<Renderer>().material.color = Color.yellow;
											AttackCollider.active = true;
											SprintSwitch = true;
											break;
									}
									// One attack in five plays Sound[0].
									if (UnityEngine.Random.Range(1, 6) == 1) {
										GetComponent<AudioSource>().PlayOneShot(Sound[0]);
									}
								}
							}
						}
					}
					break;
				case 2:
					if (counter >= CCU) {
						if (GetComponent<Renderer>().material.mainTexture != DeathTexture[CCU]) {
							GetComponent<Renderer>().material.mainTexture = DeathTexture[CCU];
							if (CCU < DeathTexture.Length - 1) {
								CCU++;
							} else {
								// Once the last death frame is set the texture matches it, so this
								// spawn runs once per death.
								switch (AI)
								{
									case 2:
										gamePool.PL_Bullet("MS02", transform.position, new Vector3(0, 0, 0), GeA, transform.gameObject);
										GetComponent<AudioSource>().PlayOneShot(Sound[3]);
										break;
									case 3:
										gamePool.PL_Bullet("MS04", transform.position, new Vector3(0, 0, 0), GeA, transform.gameObject);
										GetComponent<AudioSource>().PlayOneShot(Sound[3]);
										break;
								}
							}
						}
					}
					break;
				case 3:
					if (counter >= CCU) {
						if (GetComponent<Renderer>().material.mainTexture != ClimbsTexture[CCU]) {
							GetComponent<Renderer>().material.mainTexture = ClimbsTexture[CCU];
							if (CCU < ClimbsTexture.Length - 1) {
								CCU++;
							} else {
								Stage = 0;
								counter = 0;
								if (MovementMode != 5) {
									MovementMode = 5;
								}
								CCU = 0;
								// Re-enables the collider that takeDamage turned off at death.
								transform.GetComponent<Collider>().enabled = true;
							}
						}
					}
					break;
			}
			if (SprintSwitch == false) {
				// Clears any tint with green below 1, the red hit flash or the yellow charge tint,
				// once colorCounter passes 0.2 s; only takeDamage resets colorCounter, so a tint
				// set later than that is cleared on the next frame that is not charging.
				if (GetComponent<Renderer>().material.color.g != 1) {
					colorCounter += Time.deltaTime;
					if (colorCounter > 0.2f) {
						GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
					}
				}
			}
		}
	}

	public virtual void  OnGUI ()
	{

		// Stays on for 2 s after each accepted hit.
		if (Draw_Rotate == true) {
			float W_S = transform.position.x;
			float H_S = transform.position.y + npcHeight;
			Vector3 V_MA_TEMP = new Vector3(W_S, H_S, transform.position.z);
			Vector2 V2_MA_TEMP = (Vector2)camera1.WorldToScreenPoint(V_MA_TEMP);
			// Screen y is flipped because GUI coordinates start at the top.
			V2_MA_TEMP = new Vector2(V2_MA_TEMP.x, Screen.height - V2_MA_TEMP.y);
			Vector2 V2_MA_TEMP_BLOD_BLACK = GUI.skin.label.CalcSize(new GUIContent(blood_black));
			// Red width scales with HP and is truncated: a 20-pixel texture at half HP draws 10
			// pixels.
			int INT_MA_TEMP_BLOOD_red_width = (int)(blood_red.width * HP / StrHPMAX);
			// OnGUI runs for layout and repaint events; the timer advances once a frame, on repaint.
			if (Event.current.type == EventType.Repaint)
				Draw_Time += Time.deltaTime * 1;
			if (Draw_Time >= 2) {
				Draw_Rotate = false;
				Draw_Time = 0;
			}
			// The black bar is clipped to Display_width by Display_High; the red one to the same
			// height and the HP width, drawn over it.
			GUI.BeginGroup(new Rect(V2_MA_TEMP.x - (V2_MA_TEMP_BLOD_BLACK.x / 2), V2_MA_TEMP.y - V2_MA_TEMP_BLOD_BLACK.y, Display_width, Display_High));
			GUI.DrawTexture(new Rect(0, 0, V2_MA_TEMP_BLOD_BLACK.x, V2_MA_TEMP_BLOD_BLACK.y - 6), blood_black, ScaleMode.StretchToFill);
			GUI.EndGroup();
			GUI.BeginGroup(new Rect(V2_MA_TEMP.x - (V2_MA_TEMP_BLOD_BLACK.x / 2), V2_MA_TEMP.y - V2_MA_TEMP_BLOD_BLACK.y, INT_MA_TEMP_BLOOD_red_width, Display_High));
			GUI.DrawTexture(new Rect(0, 0, V2_MA_TEMP_BLOD_BLACK.x, V2_MA_TEMP_BLOD_BLACK.y - 6), blood_red, ScaleMode.StretchToFill);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// damage.x is the HP lost and damage.y the knockback speed OnTriggerEnter later uses. Hits are
	/// ignored while dying, while charging, or within 0.1 s of the last accepted hit.
	/// </summary>
	public virtual void  takeDamage (Vector2 damage)
	{
		if (Stage != 2 && SprintSwitch == false) {
			if (InvincibleTimeN >= 0.1f) {
				gamePool.PL_T0703(new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z), new Vector3(0, 0, 0));
				Draw_Rotate = true;
				Draw_Time = 0;
				InjuredRepel = damage.y;
				if (UnityEngine.Random.Range(1, 4) == 1) {
					GetComponent<AudioSource>().PlayOneShot(Sound[1]);
				}
				GetComponent<Renderer>().material.color = new Color(1, 0, 0, 0.5f);
				colorCounter = 0;
				HP -= damage.x;
				InvincibleTimeN = 0;
				if (HP <= 0) {
					counter = 0;
					CCU = 0;
					HP = 0;
					Stage = 2;
					SprintSwitch = false;
					DeathSwitch = true;
					AttackTimeN = 0;
					transform.GetComponent<Collider>().enabled = false;
					Enemy.SendMessageUpwards("ReturnKill");
					AttackCollider.active = false;
					// Throws the body away from the player at 10 on each axis where they differ by
					// more than 0.1; other axes keep their velocity.
					if (target.transform.position.x < transform.position.x - 0.1f) {
						Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
						V3A_S.x = 10;
						GetComponent<Rigidbody>().velocity = V3A_S;
					}
					if (target.transform.position.x > transform.position.x + 0.1f) {
						Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
						V3A_S.x = -10;
						GetComponent<Rigidbody>().velocity = V3A_S;
					}
					if (target.transform.position.z < transform.position.z - 0.1f) {
						Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
						V3A_S.z = 10;
						GetComponent<Rigidbody>().velocity = V3A_S;
					}
					if (target.transform.position.z > transform.position.z + 0.1f) {
						Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
						V3A_S.z = -10;
						GetComponent<Rigidbody>().velocity = V3A_S;
					}
					// Range(0, 101) gives 0 to 100, so Supply_NU 25 succeeds on 26 rolls out of
					// 101.
					int ST_MA_TEMP = UnityEngine.Random.Range(0, 101);
					if (ST_MA_TEMP <= Supply_NU) {
						gamePool.PL_Supply(transform.position, new Vector3(-90, 180, 0));
					}
					ST_MA_TEMP = UnityEngine.Random.Range(0, 101);
					if (ST_MA_TEMP <= StrMoney_NU) {
						// A float draw cast down to int, so MoneyMax (2, 4) gives mostly 2, 3 or 4
						// coins.
						int INT_MA_TEMP = (int)UnityEngine.Random.Range(StrMoneyMax.x, StrMoneyMax.y + 1);
						for (int INT_S = 0; INT_S < INT_MA_TEMP; INT_S++) {
							gamePool.PL_Money(transform.position, new Vector3(-90, 180, 0));
						}
					}
					if (UnityEngine.Random.Range(1, 3) == 1) {
						GetComponent<AudioSource>().PlayOneShot(Sound[2]);
					}
				}
				// Any accepted hit that does not kill stops the body as well.
				if (SprintSwitch == false && MovementMode != 5) {
					MovementMode = 5;
				}
			}
		}
	}

	public virtual void  OnCollisionEnter (Collision other)
	{
		// While not charging, touching the player stops the monster and AI 5 bounces off any body
		// at speed 8 on each axis offset by more than 0.25.
		if (SprintSwitch == false) {
			if (other.transform.tag == "Player") {
				if (MovementMode != 5) {
					MovementMode = 5;
				}
			}
			if (AI == 5) {
				if (other.transform.position.x < transform.position.x - 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.x = 8;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.x > transform.position.x + 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.x = -8;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.z < transform.position.z - 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.z = 8;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.z > transform.position.z + 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.z = -8;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
			}
		} else {
			// While charging, the player gets GetParalysis(0.2) and a Stop-tagged body ends the
			// charge with a bounce of 3.
			if (other.transform.tag == "Player") {
				other.transform.SendMessageUpwards("GetParalysis", 0.2f);
			}
			if (other.transform.tag == "Stop") {
				if (MovementMode != 5) {
					MovementMode = 5;
				}
				if (other.transform.position.x < transform.position.x - 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.x = 3;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.x > transform.position.x + 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.x = -3;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.z < transform.position.z - 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.z = 3;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				if (other.transform.position.z > transform.position.z + 0.25f) {
					Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
					V3A_S.z = -3;
					GetComponent<Rigidbody>().velocity = V3A_S;
				}
				AttackCollider.active = false;
				SprintSwitch = false;
			}
		}
	}

	public virtual void  OnTriggerEnter (Collider other)
	{
		// A weapon cancels an attack still in stage 1 and pushes the monster away at InjuredRepel,
		// the damage.y of the last accepted hit.
		if (other.tag == "weapon") {
			if (Stage == 1) {
				Stage = 0;
				counter = 0;
				CCU = 0;
				AttackCollider.active = false;
			}
			if (other.transform.position.x < transform.position.x - 0.25f) {
				Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
				V3A_S.x = InjuredRepel;
				GetComponent<Rigidbody>().velocity = V3A_S;
			}
			if (other.transform.position.x > transform.position.x + 0.25f) {
				Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
				V3A_S.x = -InjuredRepel;
				GetComponent<Rigidbody>().velocity = V3A_S;
			}
			if (other.transform.position.z < transform.position.z - 0.25f) {
				Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
				V3A_S.z = InjuredRepel;
				GetComponent<Rigidbody>().velocity = V3A_S;
			}
			if (other.transform.position.z > transform.position.z + 0.25f) {
				Vector3 V3A_S = GetComponent<Rigidbody>().velocity;
				V3A_S.z = -InjuredRepel;
				GetComponent<Rigidbody>().velocity = V3A_S;
			}
		}
	}

	public virtual void  RE_SummonPond ()
	{
		// Clears DeathSwitch and passes this object and its Name to GamePool.PL_GamePool, unless
		// isGround is set.
		DeathSwitch = false;
		gamePool = GameObject.FindObjectOfType<GamePool>();
		if (isGround) {
			return;
		}
		isGround = false;
		gamePool.PL_GamePool(transform.gameObject, Name);
	}

	public virtual void  Main ()
	{
	}
}
