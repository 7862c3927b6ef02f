/*
 * Moves the player's rigidbody on the ground plane from keyboard keys and from a touch stick that
 * GetSpeed feeds in, both writing the shared joystickspeed vector. Each frame Update turns that
 * vector into moveDirection and a velocity, unless death or a stun from GetParalysis skips the
 * whole block. Other scripts steer the state through public calls: strike starts a slowdown timed
 * by the sword's Speed, GetBackSprint a half-second knock-back, Roll a faster move, and talking(1)
 * stops input movement. GetSpeed also maps the stick to facing codes for the weapon and animator
 * scripts.
 */
using UnityEngine;

public class playercontrols : MonoBehaviour {
	ES2Settings settings;
	float speed;
	float playRollspeed;
	float playRoll_time;
	Vector3 moveDirection;
	/// <summary>
	/// Scale applied to moveDirection: 1 on one axis, about 1/√2 when diagonal, 0 during the strike
	/// slowdown.
	/// </summary>
	float normalized = 1;
	bool attacking;
	bool isTalking;
	float distBoost;
	bool playRoll;
	float playRoll_time_N;
	bool DeathSwitch;
	bool BackSprint;
	bool MobileDecreasing;
	float MobileDecreasingTime;
	float BackSprintTime;
	/// <summary>
	/// Stick value per axis; x drives world x and y drives world z. Keys write -1 or 1 here, and
	/// releasing a key zeroes its axis.
	/// </summary>
	Vector2 joystickspeed;
	float Speed;
	GameObject Guns;
	/// <summary>
	/// direction is the straight facing code 1 to 4; direction8 is the eight-way code 1 to 8, equal
	/// to direction for the four straight codes.
	/// </summary>
	int direction = 1;
	int direction8 = 1;
	float ParalysisTime; // 启动时间
	bool ParalysisSwitch; // 启动开关
	float ParalysisTimeN; // 启动时间
	void Start() {
		settings = transform.GetComponent<_00_EasySave>().settings;
		speed = ES2.Load<float>("Protagonist.js?tag=Speed", settings);
		playRollspeed = ES2.Load<float>("Protagonist.js?tag=Rollnu", settings);
		playRoll_time = ES2.Load<float>("Protagonist.js?tag=RollTime", settings);

		distBoost = speed / .05f;
	}
	void Update() {
		// 停止时归零 (first, so a key let go during a stun, knock-back or talk is not missed)
		if(Input.GetKeyUp("a") || Input.GetKeyUp("d") || Input.GetKeyUp("left") || Input.GetKeyUp("right")) {
			joystickspeed.x = 0;

		}
		if(Input.GetKeyUp("w") || Input.GetKeyUp("s") || Input.GetKeyUp("up") || Input.GetKeyUp("down")) {
			joystickspeed.y = 0;

		}
		if(ParalysisSwitch == true) {
			// A stun lasts ParalysisTime seconds, and while it runs this script leaves the
			// velocity as it is.
			ParalysisTimeN += Time.deltaTime * 1;
			if(ParalysisTimeN >= ParalysisTime) {
				ParalysisSwitch = false;
				ParalysisTimeN = 0;
			}
		}

		if(!DeathSwitch && !ParalysisSwitch) {
			// 3D设置层级
			float Depth = -transform.position.z / 10000 + 0.5f;
			transform.position = new Vector3(transform.position.x, Depth, transform.position.z);

			if(MobileDecreasing == true) {
				MobileDecreasingTime += Time.deltaTime * 1;
				// The slowdown lasts five times the sword's Speed, so Speed 0.1 gives 0.5 s. While
				// Speed is still 0 because GetSword was never called, it ends on its first frame.
				if(MobileDecreasingTime >= Speed * 5) {
					MobileDecreasing = false;
					MobileDecreasingTime = 0;
				}
			}
			if(BackSprint == true) {
				// Knock-back keeps its own timer, apart from the attack slowdown's.
				BackSprintTime += Time.deltaTime * 1;
				// Knock-back lasts half a second, whatever sword speed is set.
				if(BackSprintTime >= 0.5f) {
					BackSprint = false;
					BackSprintTime = 0;
				}
			}
			// 键盘控制方向
			if(!isTalking && !attacking && !BackSprint) {
				if(Input.GetKey("a") || Input.GetKey("d") || Input.GetKey("left") || Input.GetKey("right")) {
					if(Input.GetKey("a") || Input.GetKey("left")) {
						joystickspeed.x = -1;
					}

					// When both opposite keys are held, this second test wins, so d or right
					// overrides a or left.
					if(Input.GetKey("d") || Input.GetKey("right")) {
						joystickspeed.x = 1;
					}
				} else {
					// Only moveDirection is cleared here. joystickspeed.x keeps any touch value,
					// which the block below can turn back into movement.
					moveDirection.x = 0;
				}
				if(Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("up") || Input.GetKey("down")) {
					if(Input.GetKey("w") || Input.GetKey("up")) {
						joystickspeed.y = 1;
					}

					if(Input.GetKey("s") || Input.GetKey("down")) {
						joystickspeed.y = -1;
					}
				} else {
					moveDirection.z = 0;
				}

				// 获得图片信息
				if(Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("a") || Input.GetKey("d")) {
					GetSpeed(joystickspeed);
				}

				// 按键方向
				if(joystickspeed.x != 0 || joystickspeed.y != 0) {
					// An axis counts only past ±0.1; smaller values leave that moveDirection axis
					// at its last value. Rolling multiplies speed by playRollspeed, so speed 4
					// with a multiplier of 1.5 gives 6.
					if(playRoll == true) {
						if(joystickspeed.x > 0.1f) {
							moveDirection.x = speed * playRollspeed;
						} else if(joystickspeed.x < -0.1f) {
							moveDirection.x = -speed * playRollspeed;
						}

						if(joystickspeed.y > 0.1f) {
							moveDirection.z = speed * playRollspeed;
						} else if(joystickspeed.y < -0.1f) {
							moveDirection.z = -speed * playRollspeed;
						}
					} else {
						if(joystickspeed.x > 0.1f) {
							moveDirection.x = speed;
						} else if(joystickspeed.x < -0.1f) {
							moveDirection.x = -speed;
						}

						if(joystickspeed.y > 0.1f) {
							moveDirection.z = speed;
						} else if(joystickspeed.y < -0.1f) {
							moveDirection.z = -speed;
						}
					}
				} 

				// 获得方向
				if(GetComponent<Rigidbody>().velocity.x != 0 && GetComponent<Rigidbody>().velocity.z != 0) {
					// The check reads the rigidbody's current velocity, so scaling starts once
					// both axes already move. With speed 5 this gives about 3.54 per axis and a
					// length of 5.
					normalized = .7071063f;
				}else {normalized = 1;}

				if(MobileDecreasing == true) {
					// During the strike slowdown the player stands still.
					normalized = 0;
				}

				GetComponent<Rigidbody>().velocity = moveDirection * normalized; // 速度，必须加在程序末尾

			}else if(!isTalking && !attacking && BackSprint) {
				// Knock-back replays the last moveDirection reversed, scaled by the last
				// normalized value.
				GetComponent<Rigidbody>().velocity = -moveDirection * normalized;
			}else {
				GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			
			// 执行滚动
			if(playRoll == true) {
				// The roll overrides whatever velocity was set above, even while talking or
				// slowed, and recomputes normalized without the slowdown's zero. After
				// playRoll_time seconds it ends and clears attacking.
				if(GetComponent<Rigidbody>().velocity.x != 0 && GetComponent<Rigidbody>().velocity.z != 0) {
					normalized = .7071063f;
				}else {normalized = 1;}

				GetComponent<Rigidbody>().velocity = moveDirection * normalized;
				playRoll_time_N += Time.deltaTime * 1;
				if(playRoll_time_N >= playRoll_time) {
					attacking = false;
					playRoll_time_N = 0;
					playRoll = false;
				}
			}
		}
	}
	public void GetParalysis(float GP) {
		// Calling again during a stun restarts it with the new length GP.
		ParalysisSwitch = true;
		ParalysisTime = GP;
		ParalysisTimeN = 0;
	}

	// 剑状态
	public void GetSword(GameObject GS) {
		// Only Speed is kept; it sets how long the strike slowdown lasts.
		Speed = GS.GetComponent<_04_sword>().Speed;
	}

	// 启动翻滚
	public void Roll() {
		// Ignored after death; calling mid-roll restarts the roll timer.
		if(!DeathSwitch) {
			attacking = false;
			playRoll = true;
			playRoll_time_N = 0;
		}
	}

	// 启动
	public void strike(int SS) {
		// SS values 1 and 2 both start the same slowdown and other values do nothing. A call while
		// a slowdown runs neither restarts nor extends it.
		if(!DeathSwitch && !MobileDecreasing) {
			if(SS == 1) {
				MobileDecreasingTime = 0;
				MobileDecreasing = true;
			}

			if(SS == 2) {
				MobileDecreasingTime = 0;
				MobileDecreasing = true;
			}
		}
	}

	// 启动后退
	public void GetBackSprint() {
		// BackSprintTime is not reset here, so a call during a running knock-back does not extend
		// it.
		BackSprint =true;
	}
	
	// 触摸控制方向
	public void GetSpeed(Vector2 GS) {
		// Unless slowed, picks a facing. Codes 1 to 4 need one axis past ±0.1 and the other within
		// 0.05. Each case fires only on change, so (0.8, 0.02) gives 1 and (-0.5, 0.5) gives
		// direction8 6 with direction 2.
		joystickspeed = GS;
		if(!MobileDecreasing) {
			if(direction8 != 1 && joystickspeed.x > 0.1f && Mathf.Abs(joystickspeed.y) <= 0.05f) {               
				direction = 1;
				direction8 = direction;
				weaponScript.getDir(direction);
				animatorScript.getDir(direction8, direction);
			}
			if(direction8 != 2 && joystickspeed.x < -0.1f && Mathf.Abs(joystickspeed.y) <= 0.05f) {
				direction = 2;
				direction8 = direction;
				weaponScript.getDir(direction);
				animatorScript.getDir(direction8, direction);
			}
			
			if(direction8 != 3 && joystickspeed.y > 0.1f && Mathf.Abs(joystickspeed.x) <= 0.05f) {
				direction = 3;
				direction8 = direction;
				weaponScript.getDir(direction);
				animatorScript.getDir(direction8, direction);
			}
			if(direction8 != 4 && joystickspeed.y < -0.1f && Mathf.Abs(joystickspeed.x) <= 0.05f) {
				direction = 4;
				direction8 = direction;
				weaponScript.getDir(direction);
				animatorScript.getDir(direction8, direction);
			}
			
			// Diagonals keep direction as the horizontal side (1 or 2) and send direction8 to the
			// weapon.
			if(direction8 != 5 && joystickspeed.x > 0.1f && joystickspeed.y > 0.1f) {
				direction8 = 5;
				direction = 1;
				weaponScript.getDir(direction8);
				animatorScript.getDir(direction8, direction);
			}
			
			if(direction8 != 6 && joystickspeed.x < -0.1f && joystickspeed.y > 0.1f) {
				direction8 = 6;
				direction = 2;
				weaponScript.getDir(direction8);
				animatorScript.getDir(direction8, direction);
			}
			
			if(direction8 != 7 && joystickspeed.x < -0.1f && joystickspeed.y < -0.1f) {
				direction8 = 7;
				direction = 2;
				weaponScript.getDir(direction8);
				animatorScript.getDir(direction8, direction);
			}
			// Code 8 comes from the rigidbody velocity, not the stick. Being tested last, it can
			// override a code set above in the same call.
			if(direction8 != 8 && GetComponent<Rigidbody>().velocity.z < -0.1f && GetComponent<Rigidbody>().velocity.x > 0.1f) {
				direction8 = 8;
				direction = 1;
				weaponScript.getDir(direction8);
				animatorScript.getDir(direction8, direction);
			}
		}
	}

	// Get the guns
	public void GetGuns(GameObject GS) {
		Guns = GS;
	}

	public void GetDeath() {
		// Nothing here clears death; it blocks Update's movement block, Roll and strike.
		GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		DeathSwitch = true;
	}

	public void OpenPlay() {
		attacking = false;
	}

	public void talking(float state) {
		Debug.Log("A");
		// Only 1 and 0 change state; other values leave it as it is.
		if(state == 1) {
			isTalking = true;
		}

		if(state == 0) {
			isTalking = false;
		}
	}
	/// <summary>
	/// GetSpeed calls both on every facing change, so both need assigning before input arrives.
	/// </summary>
	public playerweapons weaponScript;
	public playeranimation animatorScript;
}
