/*
 * Animates the player's sprite by swapping the Renderer's main texture every frame, using texture
 * sets loaded once in Awake. Update either picks running and idle frames from a counter that grows
 * with the rigidbody's speed, or, while attacking is set, plays the death, gun or sword sequence,
 * timed by the shared counterTime and counterTxt. Other code starts these states through getDir,
 * Roll, strike, ShootingPositions and GetDeath. GetSword must run before strike, and GetGuns
 * before a shot times out. When a sword or gun sequence ends, OpenPlay is sent back to this
 * object, and Roll shows the T0702 child for RollTime seconds.
 */
using UnityEngine;
using System;

/// <summary>
/// Class: playeranimation
/// Summary: Animation class of the main character, including available animations
/// </summary>
[Serializable]
public class playeranimation : MonoBehaviour
{
    #region Member Variables
    /// <summary>
    /// Sword object set by GetSword. strike and the sword branch of Update send it a message for
    /// every frame they show.
    /// </summary>
    protected GameObject sword;
    /// <summary>
    /// Gun object set by GetGuns. The gun branch of Update deactivates it when the shot pose ends.
    /// </summary>
    protected GameObject Guns;
    protected Texture idleLeft;
    protected Texture idleRight;
    protected Texture idleUp;
    protected Texture idleDown;
    /// <summary>
    /// Seven running frames per side, indices 0 to 6. Awake fills all of them, and the run branches
    /// of Update step through them in order.
    /// </summary>
    protected Texture[] left = new Texture[7];
    protected Texture[] right = new Texture[7];
    /// <summary>
    /// Awake loads six frames into each of these, indices 0 to 5. The running and rolling code
    /// reads only those indices.
    /// </summary>
    protected Texture[] upT = new Texture[7];
    protected Texture[] down = new Texture[7];
    /// <summary>
    /// Eight sword frames per direction. Attack stage 1 shows indices 0 to 4 and stage 2 shows
    /// indices 5 to 7.
    /// </summary>
    protected Texture[] attackLeft = new Texture[8];
    protected Texture[] attackRight = new Texture[8];
    protected Texture[] attackUp = new Texture[8];
    protected Texture[] attackDown = new Texture[8];
    /// <summary>
    /// One gun pose for each of eight directions, picked with direction8 - 1, so direction8 must be
    /// between 1 and 8.
    /// </summary>
    protected Texture[] attack8 = new Texture[8];
    /// <summary>
    /// Five death frames, shown 0.2 seconds apart by the death branch of Update.
    /// </summary>
    protected Texture[] Convey = new Texture[5];
    /// <summary>
    /// True while a sword sequence plays. strike and ShootingPositions do nothing while it is set.
    /// </summary>
    protected bool attackSwitch;
    /// <summary>
    /// Alternates between 1 and 2. It starts at 2, so the first strike(1) plays stage 1.
    /// </summary>
    protected int attackStage = 2;
    /// <summary>
    /// Seconds since the last frame step. The death, gun and sword branches all share it, so each
    /// way of starting an action resets it to 0.
    /// </summary>
    protected float counterTime;
    /// <summary>
    /// Frame step within the death or sword sequence. The sword branches reset it to 0 when they
    /// finish.
    /// </summary>
    protected int counterTxt;
    protected bool DeathSwitch;
    protected bool GunsSwitch;
    protected float Spacing;
    /// <summary>
    /// Seconds each sword frame stays on screen, copied from _04_sword in GetSword.
    /// </summary>
    protected float Speed;
    /// <summary>
    /// While true, Update skips the running frames, so the texture Roll set stays visible. Update
    /// clears it after RollTime seconds.
    /// </summary>
    protected bool RollPlay;
    protected float RollTime;
    protected float RollPlayTime;
    protected GameObject T0702;
    /// <summary>
    /// Four-way facing: 1 right, 2 left, 3 up, 4 down, as the branches of Update and Roll test it.
    /// Any other value shows no run, idle or attack frame.
    /// </summary>
    protected int direction = 1;
    /// <summary>
    /// Eight-way facing, used only to pick the gun pose.
    /// </summary>
    protected int direction8 = 1;
    /// <summary>
    /// Position in the running cycle. It grows by deltaTime times speed times 1.2, so the animation
    /// plays faster when the player moves faster.
    /// </summary>
    protected float counter;
    protected float frameRate = 7;
    /// <summary>
    /// Routes Update to the action branch (death, gun or sword) instead of running and idle.
    /// </summary>
    protected bool attacking;

    // Saving management
    protected ES2Settings settings;

    // Game pool
    protected GamePool gamePool;
    #endregion

    #region Main Methods
    // --------------------------------------------------------
    // NAME :              Awake()
    // DESCRIPTION :    Retrieves components and instants
    // --------------------------------------------------------
    public virtual void Awake()
    {
        // This needs an _00_EasySave component on the same object. Without it GetComponent yields
        // null and the next line throws an exception.
        settings = transform.GetComponent<_00_EasySave>().settings;

        // Load test
        RollTime = ES2.Load<float>("Protagonist.js?tag=RollTime", settings);

        //Animation textures
        T0702 = (GameObject)Instantiate(Resources.Load("T0702", typeof(GameObject)), transform.position, Quaternion.Euler(0, 0, 0));
        // Parenting the object to the player makes it follow the player's movement.
        T0702.transform.parent = transform;
        // Kept hidden until Roll shows it, and hidden again when the roll time runs out.
        T0702.active = false;

        // Idle
        idleRight = (Texture)Resources.Load("rightidle", typeof(Texture));
        idleLeft = (Texture)Resources.Load("leftidle", typeof(Texture));
        idleUp = (Texture)Resources.Load("upidle", typeof(Texture));
        idleDown = (Texture)Resources.Load("downidle", typeof(Texture));
        // Resource names are numbered from 1, so file i goes into slot i-1. The loop runs to 8 for
        // the eight attack frames, and the guards below stop the shorter sets sooner.
        for (int i = 1; i <= 8; ++i)
        {
            // Files 1 to 7 fill right[0] to right[6].
            if (i < 8)
                right[i-1] = (Texture)Resources.Load("rightrun" + i, typeof(Texture));

            if (i < 8)
                left[i-1] = (Texture)Resources.Load("leftrun" + i, typeof(Texture));

            // Files 1 to 6 fill indices 0 to 5.
            if (i < 7)
                upT[i-1] = (Texture)Resources.Load("uprun" + i, typeof(Texture));

            if (i < 7)
                down[i-1] = (Texture)Resources.Load("downrun" + i, typeof(Texture));

            // The attack and gun sets take all eight numbers.
            attackRight[i-1] = (Texture)Resources.Load("attackright" + i, typeof(Texture));
            attackLeft[i-1] = (Texture)Resources.Load("attackleft" + i, typeof(Texture));
            attackUp[i-1] = (Texture)Resources.Load("attackup" + i, typeof(Texture));
            attackDown[i-1] = (Texture)Resources.Load("attackdown" + i, typeof(Texture));
            attack8[i-1] = (Texture)Resources.Load("Guns" + i, typeof(Texture));

            // Files 1 to 5 fill Convey[0] to Convey[4].
            if (i < 6)
                Convey[i-1] = (Texture)Resources.Load("Convey" + i, typeof(Texture));
        }
    }

    // --------------------------------------------------------
    // NAME :            Start()
    // DESCRIPTION :  Game pool references
    // --------------------------------------------------------
    public virtual void Start ()
    {
        // GetDeath needs this pool. If the scene has no GamePool, the field stays null and
        // GetDeath throws.
        gamePool = FindObjectOfType<GamePool>();
    }

    /// <summary>
    /// Must be called before strike. strike and the sword branch of Update send messages to this
    /// object without checking it.
    /// </summary>
    public virtual void GetSword (GameObject GS)
    {
        sword = GS;
        // Reads the sword's frame duration now. A later change to _04_sword.Speed is not
        // seen until GetSword is called again.
        Speed = GS.GetComponent<_04_sword>().Speed;
    }

    /// <summary>
    /// Must be called before ShootingPositions starts a shot. The gun branch of Update sets
    /// Guns.active without checking it.
    /// </summary>
    public virtual void GetGuns (GameObject GS)
    {
        Guns = GS;
        // Copied once, so a later change on _04_Gun is not seen until GetGuns runs again.
        Spacing = Guns.GetComponent<_04_Gun>().Spacing;
    }

    // --------------------------------------------------------
    // NAME :              Update()
    // DESCRIPTION :    For animation control
    // --------------------------------------------------------
    public virtual void Update ()
    {
        // Example: at speed 5 and deltaTime 0.02 the counter gains 0.12 per frame, so each run
        // texture lasts about 8 frames (0.17 s). The counter also grows while attacking, so
        // running can resume at any point in the cycle.
        counter += Time.deltaTime * (GetComponent<Rigidbody>().velocity.magnitude * 1.2f);
        
        // If not Attacking
        if (!attacking)
        {
            // A roll keeps its still frame; running frames resume once Update clears RollPlay.
            if(!RollPlay)
            {
                // Run Right
                if (direction == 1)
                if (GetComponent<Rigidbody>().velocity.x > 0.25f)
                {
                    // Every threshold the counter has passed assigns its frame in turn, so the
                    // highest one wins. For example, counter 3.4 ends on right[3]. The != check
                    // skips a texture assignment when the frame hasn't changed.
                    if(counter > 0)
                        if(GetComponent<Renderer>().material.mainTexture != right[0])
                            GetComponent<Renderer>().material.mainTexture = right[0];
                    if(counter > 1)
                        if(GetComponent<Renderer>().material.mainTexture != right[1])
                            GetComponent<Renderer>().material.mainTexture = right[1];
                    if(counter > 2)
                        if(GetComponent<Renderer>().material.mainTexture != right[2])
                            GetComponent<Renderer>().material.mainTexture = right[2];
                    if(counter > 3)
                        if(GetComponent<Renderer>().material.mainTexture != right[3])
                            GetComponent<Renderer>().material.mainTexture = right[3];
                    if(counter > 4)
                        if(GetComponent<Renderer>().material.mainTexture != right[4])
                            GetComponent<Renderer>().material.mainTexture = right[4];
                    if(counter > 5)
                        if(GetComponent<Renderer>().material.mainTexture != right[5])
                            GetComponent<Renderer>().material.mainTexture = right[5];
                    if(counter > 6)
                        if(GetComponent<Renderer>().material.mainTexture != right[6])
                            GetComponent<Renderer>().material.mainTexture = right[6];
                    // Past 7 the cycle restarts, so the next frame shows right[0] again.
                    if(counter > 7)
                        counter = 0;
                }
    
                // Run Left
                if (direction == 2)
                if (GetComponent<Rigidbody>().velocity.x < -0.25f)
                {
                    // Mirrors the right branch, but only while moving left faster than 0.25 units
                    // per second.
                    if(counter > 0)
                        if(GetComponent<Renderer>().material.mainTexture != left[0])
                            GetComponent<Renderer>().material.mainTexture = left[0];
                    if(counter > 1)
                        if(GetComponent<Renderer>().material.mainTexture != left[1])
                            GetComponent<Renderer>().material.mainTexture = left[1];
                    if(counter > 2)
                        if(GetComponent<Renderer>().material.mainTexture != left[2])
                            GetComponent<Renderer>().material.mainTexture = left[2];
                    if(counter > 3)
                        if(GetComponent<Renderer>().material.mainTexture != left[3])
                            GetComponent<Renderer>().material.mainTexture = left[3];
                    if(counter > 4)
                        if(GetComponent<Renderer>().material.mainTexture != left[4])
                            GetComponent<Renderer>().material.mainTexture = left[4];
                    if(counter > 5)
                        if(GetComponent<Renderer>().material.mainTexture != left[5])
                            GetComponent<Renderer>().material.mainTexture = left[5];
                    if(counter > 6)
                        if(GetComponent<Renderer>().material.mainTexture != left[6])
                            GetComponent<Renderer>().material.mainTexture = left[6];
                    if(counter > 7)
                        counter = 0;
                }
    
                // Run Top
                if (direction == 3)
                if (GetComponent<Rigidbody>().velocity.z > 0.25f)
                {
                    // Same threshold chain for moving up along z.
                    if(counter > 0)
                        if(GetComponent<Renderer>().material.mainTexture != upT[0])
                            GetComponent<Renderer>().material.mainTexture = upT[0];
                    if(counter > 1)
                        if(GetComponent<Renderer>().material.mainTexture != upT[1])
                            GetComponent<Renderer>().material.mainTexture = upT[1];
                    if(counter > 2)
                        if(GetComponent<Renderer>().material.mainTexture != upT[2])
                            GetComponent<Renderer>().material.mainTexture = upT[2];
                    if(counter > 3)
                        if(GetComponent<Renderer>().material.mainTexture != upT[3])
                            GetComponent<Renderer>().material.mainTexture = upT[3];
                    if(counter > 4)
                        if(GetComponent<Renderer>().material.mainTexture != upT[4])
                            GetComponent<Renderer>().material.mainTexture = upT[4];
                    if(counter > 5)
                        if(GetComponent<Renderer>().material.mainTexture != upT[5])
                            GetComponent<Renderer>().material.mainTexture = upT[5];
                    if(counter > 6)
                        if(GetComponent<Renderer>().material.mainTexture != upT[3])
                            GetComponent<Renderer>().material.mainTexture = upT[3];
                    // Resets at 7 like the side runs.
                    if(counter > 7)
                        counter = 0;
                }
    
                // Run Down
                if (direction == 4)
                if (GetComponent<Rigidbody>().velocity.z < -0.25f)
                {
                    // Only six frames, so this cycle resets after 6 instead of 7 and runs slightly
                    // shorter than the others.
                    if(counter > 0)
                        if(GetComponent<Renderer>().material.mainTexture != down[0])
                            GetComponent<Renderer>().material.mainTexture = down[0];
                    if(counter > 1)
                        if(GetComponent<Renderer>().material.mainTexture != down[1])
                            GetComponent<Renderer>().material.mainTexture = down[1];
                    if(counter > 2)
                        if(GetComponent<Renderer>().material.mainTexture != down[2])
                            GetComponent<Renderer>().material.mainTexture = down[2];
                    if(counter > 3)
                        if(GetComponent<Renderer>().material.mainTexture != down[3])
                            GetComponent<Renderer>().material.mainTexture = down[3];
                    if(counter > 4)
                        if(GetComponent<Renderer>().material.mainTexture != down[4])
                            GetComponent<Renderer>().material.mainTexture = down[4];
                    if(counter > 5)
                        if(GetComponent<Renderer>().material.mainTexture != down[5])
                            GetComponent<Renderer>().material.mainTexture = down[5];
                    // Restarts the down cycle at down[0].
                    if(counter > 6)
                        counter = 0;
                }
            }
    
            // Idle
            if (GetComponent<Rigidbody>().velocity.x == 0)
            if (GetComponent<Rigidbody>().velocity.z == 0)
            {
                // Both velocity axes must be exactly 0 for the idle pose. A tiny leftover velocity
                // keeps the last running frame on screen.
                if(direction == 1)
                    GetComponent<Renderer>().material.mainTexture = idleRight;
                if(direction == 2)
                    GetComponent<Renderer>().material.mainTexture = idleLeft;
                if(direction == 3)
                    GetComponent<Renderer>().material.mainTexture = idleUp;
                if(direction == 4)
                    GetComponent<Renderer>().material.mainTexture = idleDown;
            }

        } // if( NOT Attacking )
        else
        {
            #region Death
            // Started only by GetDeath. Nothing in this class clears attacking or DeathSwitch
            // afterwards, so the player stays in this branch.
            if(DeathSwitch == true)
            {
                // Attack textures
                counterTime += Time.deltaTime*1;
                // Steps one frame every 0.2 s. After about 0.8 s counterTxt is 4 and Convey[4]
                // shows. Later values match no test, so that frame stays.
                if (counterTime >= 0.2f)
                {
                    counterTxt++;
                    counterTime = 0;
                }
    
                if(counterTxt == 0)
                    GetComponent<Renderer>().material.mainTexture = Convey[0];
                if(counterTxt == 1)
                    GetComponent<Renderer>().material.mainTexture = Convey[1];
                if(counterTxt == 2)
                    GetComponent<Renderer>().material.mainTexture = Convey[2];
                if(counterTxt == 3)
                    GetComponent<Renderer>().material.mainTexture = Convey[3];
                if(counterTxt == 4)
                    GetComponent<Renderer>().material.mainTexture = Convey[4];
            }
            #endregion

            #region Guns
            // The gun pose set by ShootingPositions stays for 0.2 s. Then this block ends the shot
            // in a single step.
            if(GunsSwitch == true)
            {
                // Attack textures
                counterTime += Time.deltaTime*1;
                if (counterTime >= 0.2f)
                {
                    counterTime = 0;

                    // Reset
                    attacking = false;
                    GunsSwitch = false;
                    // Hides the gun object given to GetGuns.
                    Guns.active = false;

                    // Open player's control
                    transform.SendMessage("OpenPlay");
                }
            }
            #endregion

            #region Attack
            // If attacking...
            if(attackSwitch == true)
            {
                // Attack textures
                counterTime += Time.deltaTime*1;
                // Example: with Speed 0.05, counterTxt moves up about every 0.05 s, and either
                // stage ends when it reaches 5, about 0.25 s after the strike. With Speed 0 it
                // moves up every frame.
                if (counterTime >= Speed)
                {
                    counterTxt++;
                    counterTime = 0;
                }
    
                #region Right
                // Each direction branch below has the same layout: stage 1 tests exact counterTxt
                // values, and stage 2 uses a chain of greater-than tests.
                if (direction == 1)
                {   
                    // Stage 1 shows frames 0 to 4, and the number sent to the sword matches the
                    // frame shown.
                    if (attackStage==1)
                    {
                        if(counterTxt == 0)
                        {
                            sword.SendMessage("RWeaponAnimation", 0);
                            GetComponent<Renderer>().material.mainTexture = attackRight[0];
                        }

                        if(counterTxt == 1)
                        {
                            sword.SendMessage("RWeaponAnimation", 1);
                            GetComponent<Renderer>().material.mainTexture = attackRight[1];
                        }

                        if(counterTxt == 2)
                        {
                            sword.SendMessage("RWeaponAnimation", 2);
                            GetComponent<Renderer>().material.mainTexture = attackRight[2];
                        }

                        if(counterTxt == 3)
                        {
                            sword.SendMessage("RWeaponAnimation", 3);
                            GetComponent<Renderer>().material.mainTexture = attackRight[3];
                        }

                        if(counterTxt == 4)
                        {
                            sword.SendMessage("RWeaponAnimation", 4);
                            GetComponent<Renderer>().material.mainTexture = attackRight[4];
                        }

                        // Ends the swing. Resetting both counters makes the next strike start at
                        // its first frame, and OpenPlay goes to every script on this object.
                        if(counterTxt == 5)
                        {
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                    else
                    {
                        // At counterTxt 0 this stage sets nothing, so the previous texture shows
                        // for the first Speed interval. Each test that passes sends its message,
                        // so at counterTxt 3 the sword gets 5, 6, 7 and 7 in one frame, and the
                        // last texture wins.
                        if(counterTxt > 0)
                        {
                            sword.SendMessage("RWeaponAnimation", 5);
                            GetComponent<Renderer>().material.mainTexture = attackRight[5];
                        }

                        if(counterTxt > 1)
                        {
                            sword.SendMessage("RWeaponAnimation", 6);
                            GetComponent<Renderer>().material.mainTexture = attackRight[6];
                        }

                        if(counterTxt > 2)
                        {
                            sword.SendMessage("RWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackRight[7];
                        }

                        // Holds frame 7 for one more step before the end test below.
                        if(counterTxt > 3)
                        {
                            sword.SendMessage("RWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackRight[7];
                        }

                        // Stage 2 ends at the same counterTxt as stage 1, so both swings take five
                        // Speed intervals.
                        if(counterTxt > 4)
                        {
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                }
                #endregion
    
                #region Left
                // Same timing and stages as the right branch, using attackLeft and
                // LWeaponAnimation.
                if (direction == 2)
                {   
                    if (attackStage==1)
                    {
                        if(counterTxt == 0)
                        {
                            sword.SendMessage("LWeaponAnimation", 0);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[0];
                        }

                        if(counterTxt == 1)
                        {
                            sword.SendMessage("LWeaponAnimation", 1);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[1];
                        }

                        if(counterTxt == 2)
                        {
                            sword.SendMessage("LWeaponAnimation", 2);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[2];
                        }

                        if(counterTxt == 3)
                        {
                            sword.SendMessage("LWeaponAnimation", 3);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[3];
                        }

                        if(counterTxt == 4)
                        {
                            sword.SendMessage("LWeaponAnimation", 4);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[4];
                        }

                        if(counterTxt == 5)
                        {
                            // Ends the left swing and gives control back through OpenPlay, as the
                            // right branch does.
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                    else
                    {
                        // The greater-than chain sends several LWeaponAnimation messages in one
                        // frame, as in the right branch.
                        if(counterTxt > 0)
                        {
                            sword.SendMessage("LWeaponAnimation", 5);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[5];
                        }

                        if(counterTxt > 1)
                        {
                            sword.SendMessage("LWeaponAnimation", 6);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[6];
                        }

                        if(counterTxt > 2)
                        {
                            sword.SendMessage("LWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[7];
                        }

                        if(counterTxt > 3)
                        {
                            sword.SendMessage("LWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackLeft[7];
                        }

                        if(counterTxt > 4)
                        {
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                }
                #endregion
    
                #region Up
                // Same layout for facing up, using attackUp and UWeaponAnimation.
                if (direction == 3)
                {   
                    if (attackStage==1)
                    {
                        if(counterTxt == 0)
                        {
                            sword.SendMessage("UWeaponAnimation", 0);
                            GetComponent<Renderer>().material.mainTexture = attackUp[0];
                        }

                        if(counterTxt == 1)
                        {
                            sword.SendMessage("UWeaponAnimation", 1);
                            GetComponent<Renderer>().material.mainTexture = attackUp[1];
                        }

                        if(counterTxt == 2)
                        {
                            sword.SendMessage("UWeaponAnimation", 2);
                            GetComponent<Renderer>().material.mainTexture = attackUp[2];
                        }

                        if(counterTxt == 3)
                        {
                            sword.SendMessage("UWeaponAnimation", 3);
                            GetComponent<Renderer>().material.mainTexture = attackUp[3];
                        }

                        if(counterTxt == 4)
                        {
                            sword.SendMessage("UWeaponAnimation", 4);
                            GetComponent<Renderer>().material.mainTexture = attackUp[4];
                        }

                        if(counterTxt == 5)
                        {
                            // Ends the upward swing and resets the shared counters for the next
                            // action.
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                    else
                    {
                        // Stage 2 of the upward swing: frames 5 to 7, with 7 held for an extra
                        // step.
                        if(counterTxt > 0)
                        {
                            sword.SendMessage("UWeaponAnimation", 5);
                            GetComponent<Renderer>().material.mainTexture = attackUp[5];
                        }

                        if(counterTxt > 1)
                        {
                            sword.SendMessage("UWeaponAnimation", 6);
                            GetComponent<Renderer>().material.mainTexture = attackUp[6];
                        }

                        if(counterTxt > 2)
                        {
                            sword.SendMessage("UWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackUp[7];
                        }

                        if(counterTxt > 3)
                        {
                            sword.SendMessage("UWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackUp[7];
                        }

                        if(counterTxt > 4)
                        {
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                }
                #endregion
    
                #region Down
                // Same layout for facing down, using attackDown and DWeaponAnimation.
                if (direction == 4)
                {   
                    if (attackStage==1)
                    {
                        if(counterTxt == 0)
                        {
                            sword.SendMessage("DWeaponAnimation", 0);
                            GetComponent<Renderer>().material.mainTexture = attackDown[0];
                        }

                        if(counterTxt == 1)
                        {
                            sword.SendMessage("DWeaponAnimation", 1);
                            GetComponent<Renderer>().material.mainTexture = attackDown[1];
                        }

                        if(counterTxt == 2)
                        {
                            sword.SendMessage("DWeaponAnimation", 2);
                            GetComponent<Renderer>().material.mainTexture = attackDown[2];
                        }

                        if(counterTxt == 3)
                        {
                            sword.SendMessage("DWeaponAnimation", 3);
                            GetComponent<Renderer>().material.mainTexture = attackDown[3];
                        }

                        if(counterTxt == 4)
                        {
                            sword.SendMessage("DWeaponAnimation", 4);
                            GetComponent<Renderer>().material.mainTexture = attackDown[4];
                        }

                        if(counterTxt == 5)
                        {
                            // Ends the downward swing and sends OpenPlay.
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                    else
                    {
                        // Stage 2 of the downward swing, with the same cascading messages as the
                        // other directions.
                        if(counterTxt > 0)
                        {
                            sword.SendMessage("DWeaponAnimation", 5);
                            GetComponent<Renderer>().material.mainTexture = attackDown[5];
                        }

                        if(counterTxt > 1)
                        {
                            sword.SendMessage("DWeaponAnimation", 6);
                            GetComponent<Renderer>().material.mainTexture = attackDown[6];
                        }

                        if(counterTxt > 2)
                        {
                            sword.SendMessage("DWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackDown[7];
                        }

                        if(counterTxt > 3)
                        {
                            sword.SendMessage("DWeaponAnimation", 7);
                            GetComponent<Renderer>().material.mainTexture = attackDown[7];
                        }

                        if(counterTxt > 4)
                        {
                            sword.SendMessage("WeaponAnimationEnd");
                            attacking = false;
                            attackSwitch = false;
                            counterTime = 0;
                            counterTxt = 0;

                            // Open control
                            transform.SendMessage("OpenPlay");
                        }
                    }
                }
                #endregion
            }
            #endregion

        }
        
        #region Rolling
            // Runs whether or not an action is playing, so a roll times out even during an attack.
            // If RollTime is 0 or less, the roll ends on the next Update.
            if(RollPlay == true)
            {
                RollPlayTime += Time.deltaTime*1;

                if (RollPlayTime >= RollTime)
                {
                    // Resetting the timer lets the next Roll run for the full RollTime.
                    RollPlayTime = 0;

                    // Disable animation
                    T0702.active = false;

                    // No more rolling
                    RollPlay=false;
                }
            }
        #endregion
    }

    // --------------------------------------------------------
    // NAME :                GetDeath()
    // DESCRIPTION :    for death animation
    // --------------------------------------------------------
    public virtual void GetDeath ()
    {
        // Setting attacking sends Update to the action branch. Clearing the gun and sword switches
        // means only the death sequence runs there, starting from Convey[0].
        attacking = true;
        DeathSwitch = true;
        GunsSwitch = false;
        attackSwitch = false;
        counterTime = 0;
        counterTxt = 0;
        
        // Sets a fixed scale of 2 by 2 by 1 for the death frames.
        transform.localScale = new Vector3(2, 2, 1);

        // Calls PL_T0711 on the pool with the player's x, a fixed height and z minus 1. Needs
        // gamePool, which Start set.
        gamePool.PL_T0711(new Vector3(transform.position.x, 1.484102f, transform.position.z - 1), new Vector3(0, 0, 0));

        // Looks only at direct children and deactivates each one named T0912.
        for (int i = 0; i < transform.childCount; i++) 
            if (transform.GetChild(i).gameObject.name == "T0912")
                transform.GetChild(i).gameObject.active = false;
    }

    /// <summary>
    /// dir goes into direction8, which must be 1 to 8 for the gun pose lookup. dir2 goes into
    /// direction, which must be 1 to 4 for any run, idle or attack frame to show.
    /// </summary>
    public virtual void getDir (int dir,int dir2)
    {
        direction8 = dir;
        direction = dir2;
    }

    public virtual void Roll ()
    {
        // Shows the T0702 child and, by setting RollPlay, stops the running frames until Update's
        // roll timer clears it.
        T0702.active = true;

        RollPlay = true;
        // Sets a fixed running frame on both the player and the T0702 child. For up and down, the
        // child shows frame 1 while the player shows frame 2.
        if (direction == 1)
        {
            GetComponent<Renderer>().material.mainTexture = right[2];
            T0702.GetComponent<Renderer>().material.mainTexture = right[2];
        }

        if (direction == 2)
        {
            GetComponent<Renderer>().material.mainTexture = left[2];
            T0702.GetComponent<Renderer>().material.mainTexture = left[2];
        }

        if (direction == 3)
        {
            GetComponent<Renderer>().material.mainTexture = upT[2];
            T0702.GetComponent<Renderer>().material.mainTexture = upT[1];
        }

        if (direction == 4)
        {
            GetComponent<Renderer>().material.mainTexture = down[2];
            T0702.GetComponent<Renderer>().material.mainTexture = down[1];
        }
    }

    // --------------------------------------------------------
    // NAME :             ShootingPositions()
    // DESCRIPTION :  Initiate shooting animations
    // --------------------------------------------------------
    public virtual void ShootingPositions ()
    {
        // Ignored while a sword or gun sequence is active, so a shot can't interrupt a swing or
        // restart itself.
        if (!attackSwitch)
        if (!GunsSwitch)
        {
            //Reset
            counterTime = 0;

            //pour gestion d'attaque
            attacking = true;
            GunsSwitch = true;

            // Example: direction8 3 shows attack8[2]. This pose stays until the gun branch of
            // Update ends the shot 0.2 s later.
            GetComponent<Renderer>().material.mainTexture = attack8[direction8-1];
        }
    }

    // --------------------------------------------------------
    // NAME :               strike()
    // DESCRIPTION :    for attack animation and sound
    // --------------------------------------------------------
    public virtual void strike (int SK)
    {
        // Ignored while either sequence is active. Example: attackStage starts at 2, so strike(1)
        // plays stage 1, the next strike(1) plays stage 2, and strike(0) repeats the current
        // stage.
        if (!attackSwitch)
        if (!GunsSwitch)
        {
            // Plays the sound through the sword, so GetSword must have run first.
            sword.SendMessage("Playaudio");

            //pour gestion d'attaque
            attackSwitch = true;

            //Reset
            counterTime = 0;

            //pour gestion d'attaque
            attacking = true;

            // If the strike is complete
            if (SK == 1)
            {
                // The stage changes only when SK is 1. Any other value replays the current stage.
                if (attackStage == 1)
                    attackStage = 2;
                else
                    attackStage = 1;
            }
        }
    }
    #endregion
}// Class playeranimation
