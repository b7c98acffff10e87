/*
 * Drives an endless-runner player built on a CharacterController. Each frame, Update acts on
 * CurrentState; in the alive state it raises speed toward MaxSpeed, turns tilt or held buttons
 * into short sideways bursts, turns keys, swipes and buttons into jumps and crouches, and updates
 * the score, distance and timer UI before moving the controller. Static AceEvents and AceButton
 * events feed input, game start and respawn into the class; Update raises detected swipes as
 * AceEvents, which return through SwipeUp and SwipeDown. TimerCoroutine counts down seconds that
 * checkpoint triggers refill; at zero it drains speed, sets PlayerDead and calls GameOver.
 * Triggers handle checkpoints, combos, power-ups and coins, obstacle hits push the player back
 * through MoveBack, and RespwanPlayer restores a run after death.
 */
using UnityEngine.Advertisements;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerController : MonoBehaviour
{//This script is used to Control the player (movement, jumping, the whole shabang)
    /// <summary>
    /// Only the y components of fp and lp are compared, so horizontal drags never count as swipes.
    /// </summary>
    private Vector3 fp;   //First touch position
    private Vector3 lp;   //Last touch position
    /// <summary>
    /// Set in Start to 15% of the screen height using integer arithmetic: a 1081-pixel screen gives
    /// 1081 * 15 / 100 = 162, with the fraction dropped.
    /// </summary>
    private float dragDistance;  //minimum distance for a swipe to be registered
    public bool swipeMode;
    /// <summary>
    /// PayerAlive is the running state. Idle skips all movement, and a pause button sets it.
    /// Powerup and empty still get gravity and controller movement at the end of Update. PlayerDead
    /// lasts one frame: Update cleans up and moves on to empty.
    /// </summary>
    public enum PlayerStates
    {
        Tutorial, Idle, PayerAlive, PlayerDead, empty, Powerup
    }
    public ParticleSystem obstacleHitParticle, comboParticle, powerupParticle, thunderParticle;
    public float MaxSpeed = 11f;
    /// <summary>
    /// The forward speed used by moveDirection.z. Speed only reaches the motion when moveDirection
    /// is rebuilt: on the first alive frame and on each step of a sideways burst. TimerCoroutine,
    /// MoveBack, DisbalePowerupState, RespwanPlayer and SwitchOffBoost also overwrite it.
    /// </summary>
    public float speed = 8f;
    public float HorizontalSpeed = 1f;
    /// <summary>
    /// Growth per second once past z = 10. With the defaults, going from 8 to MaxSpeed 11 at 0.001
    /// per second takes 3000 seconds.
    /// </summary>
    public float stepSpeed = 0.001f;
    public float jumpSpeed = 7f;
    /// <summary>
    /// Subtracted from moveDirection.y every non-Idle frame. OnUpPress sets moveDirection.y to
    /// jumpSpeed, and each sideways burst step resets it to 0.
    /// </summary>
    public float gravity = 20f;
    public float accelerationMultipler = 40f;
    private Vector3 moveDirection = Vector3.zero;
    private int downStateValue = Animator.StringToHash("Base Layer.Bend");
    private int JumpStateValue = Animator.StringToHash("Base Layer.jump");
    /// <summary>
    /// Sent as the sender of AddCoins for every coin. ResetCoinMultipler sets it back to 1.
    /// </summary>
    private int CoinMultipler = 1;
    private Rigidbody m_Rigidbody;
    /// <summary>
    /// Gap from the player to the next checkpoint. It grows by 20 with each checkpoint, so spawns
    /// come at 150, then 170, then 190 units ahead of wherever the player is when the previous one
    /// is reached.
    /// </summary>
    private float nextCheckPointDistance = 150f;
    public GameObject checkPointPrefab;
    private Transform checkPoint;
    public Animation playerAnimation;
    public Animator playerAnimator;
    public static event EventHandler switchOnMagnetPower;
    public static event EventHandler switchOFFMagnetPower;
    public static event EventHandler OnCoinTrigger;
    /// <summary>
    /// Speed saved by TimerCoroutine just before the time-out slowdown. RespwanPlayer and
    /// SwitchOffBoost restore speed from it.
    /// </summary>
    private float currentSpeed;
    /// <summary>
    /// Seconds left on the run clock. GenerateCheckPoint refills it, a third power-up adds 3, and
    /// TimerCoroutine takes one away each second.
    /// </summary>
    private int timer = 4;
    private WaitForSeconds waitOneSec = new WaitForSeconds(1f);
    [HideInInspector]
    public int lane = 2;
    public float horizontalLerpSpeed;
    /// <summary>
    /// Allows only one sideways burst at a time. It is cleared when HorizontalMovementCoroutine
    /// starts and set again at its end, or by the PlayerDead cleanup, which stops that coroutine
    /// early.
    /// </summary>
    public bool canChangeLane = true;
    /// <summary>
    /// Three of these make one sideways burst, lasting about 0.15 seconds.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.05f);
    private string checkPointTag = "CheckPoint";
    private string comboTag = "Combo";
    private string powerupTag = "Powerup";
    private string obstacleName = "Obstacle";
    public CharacterController controller;
    /// <summary>
    /// True for three seconds after a respawn, so obstacle hits do not trigger MoveBack.
    /// </summary>
    public bool iGnoreCollisions;
    private Vector3 forceVector = new Vector3(500, 500, 500);
    public Transform skateBoardTransform;

    public float StandingHeight, DownHeight;
    public Vector3 StandingPosition, DownPosistion;
    /// <summary>
    /// Updated at the start of each Update. OnControllerColliderHit uses it as the origin of its
    /// explosion force.
    /// </summary>
    public static Vector3 thisPosition;
    private WaitForSeconds waitForFrame = new WaitForSeconds(0.01f);
    public GameObject MagnetPower, ShieldPower, BoostPower;
    public bool BoostPwr;
    private FlickerRenderer flicker;
    public GameObject CoinParticle, MagnetParticle, MultiplierPickUpParticle, BoostPickUpParticle;
    public bool isPlayerOnShieldPower;
    public PlayerStates CurrentState;
    private Transform thisTranfrom;
    private GameObject[] obsticals;
    private float lastTimeColliderChange;

    /// <summary>
    /// Tilt mode: acceleration.x * deltaTime * accelerationMultipler, so a 0.5 tilt at 0.016 s per
    /// frame with the default 40 gives 0.32. Button mode: exactly -1, 0 or 1.
    /// </summary>
    public float PlayerHorizontalMovement;
    /// <summary>
    /// Seconds the controller stays at DownHeight after a crouch.
    /// </summary>
    public float downAnim;
    private bool isMagnetActive, isMultiplierActive;
    /// <summary>
    /// Start sets exactly one of these from the saved control choice. SwipeUp and SwipeDown act
    /// only in AccelarationMode, and the direction buttons act only in ButtonMode.
    /// </summary>
    public bool AccelarationMode, ButtonMode;

    /// <summary>
    /// Kept so RespwanPlayer can stop the finished countdown and start a new one.
    /// </summary>
    private Coroutine timerCoroutine;
    public bool buttonDown;

    [HideInInspector]
    public int score;

    /// <summary>
    /// Local pose of the skateboard, captured in OnEnable and restored by RespwanPlayer after death
    /// knocks the board loose.
    /// </summary>
    private Vector3 skateBoardPOS;
    private Vector3 skateBoardRot;

    public float[] lanesPos;
    /// <summary>
    /// Makes the first-frame setup of the alive state run once. The PlayerDead cleanup resets it,
    /// so a respawn runs the setup again.
    /// </summary>
    private bool isStartetd;

    private Coroutine horizontalMovementCoroutine;
    private Animator camAnimator;

    /// <summary>
    /// isSwipePressed is a pending jump request from a swipe or the up button. It waits until the
    /// controller is grounded in the alive state, then is used up.
    /// </summary>
    private bool isSwipePressed, rightButtonPress, leftButtonPress;

    private GameObject[] Desable_Obsticals_Respwan;

    [HideInInspector]
    public int comboScore;
    /// <summary>
    /// Number of power-ups collected so far, and the index of the next icon to light. It wraps to 0
    /// on the third.
    /// </summary>
    private int powerupCounter;

    /// <summary>
    /// totalDistance is the gap to the current checkpoint when it was spawned, and it is the
    /// denominator of the distance bar.
    /// </summary>
    float totalDistance, startPosZ;
    /// <summary>
    /// Countdown length, which grows by one per checkpoint. Start's sequence gives the first
    /// countdown 24 seconds but leaves totalTimer at 20, so later checkpoints refill to 21, 22 and
    /// so on.
    /// </summary>
    int totalTimer;

 

    public static bool isPlayerDead;
    private Rigidbody incomingRigidBody;
    private string incomingName;

    /// <summary>
    /// Stops a new MoveBack from starting while one is still running.
    /// </summary>
    private bool isInCollision;

    /// <summary>
    /// Subscribes to static events, which keep no link to the object's lifetime, so OnDisable has
    /// to remove each one. Also captures the skateboard pose; this runs before Start.
    /// </summary>
    private void OnEnable ()
    {
        AceEvents.OnGameStart += OnGameStart;
      
        AceEvents.OnSwipeUp += SwipeUp;
        AceEvents.OnSwipeDown += SwipeDown;
        AceEvents.OnPlayerRespawn += RespwanPlayer;

        AceButton.buttonUp += OnButtonUp;
        AceButton.buttonDown += OnButtonDown;

      


        skateBoardPOS = skateBoardTransform.localPosition;
        skateBoardRot = skateBoardTransform.localEulerAngles;
    }

    private void OnDisable ()
    {
        AceEvents.OnGameStart -= OnGameStart;
       
        AceEvents.OnSwipeUp -= SwipeUp;
        AceEvents.OnSwipeDown -= SwipeDown;
        AceEvents.OnPlayerRespawn -= RespwanPlayer;


        AceButton.buttonUp -= OnButtonUp;
        AceButton.buttonDown -= OnButtonDown;
    }

    // Use this for initialization
    void Start ()
    {
        // GetInt returns 0 for a missing key, so a first launch falls into button mode. Only the
        // value 1 selects tilt and swipe control.
        if (PlayerPrefs.GetInt("ControlIndex") == 1)
        {
            AccelarationMode = true;
            ButtonMode = false;

        }
        else
        {
            AccelarationMode = false;
            ButtonMode = true;
        }


        controller = GetComponent<CharacterController> ();
        thisTranfrom = transform;
        isPlayerDead = false;
        MagnetPower.SetActive (false);
        // The board rides frozen and without a collider. The PlayerDead cleanup releases both so
        // the board falls free, and RespwanPlayer freezes it again.
        skateBoardTransform.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
        skateBoardTransform.GetComponent<BoxCollider> ().enabled = false;
        m_Rigidbody = GetComponent<Rigidbody> ();
        flicker = GetComponent<FlickerRenderer> ();
        // Screen.height * 15 / 100 is integer math, so the threshold is a whole number of pixels.
        dragDistance = Screen.height * 15 / 100;

    camAnimator = Camera.main.GetComponent<Animator>();
        // GenerateCheckPoint adds one to 23 and copies it into timer, so the first countdown is 24
        // seconds. totalTimer is then lowered to 20 for the bar and for later refills.
        totalTimer = 23;
        startPosZ = thisTranfrom.position.z;
        GenerateCheckPoint ();
        totalTimer = 20;
        timerCoroutine = StartCoroutine (TimerCoroutine ());
    }

    // function which adds distance checkpoint
    void GenerateCheckPoint ()
    {
        // The checkpoint is placed at x = 0, just above the ground, nextCheckPointDistance ahead
        // of the player's current z.
        GameObject newCheckPoint = Instantiate (checkPointPrefab, new Vector3 (0, 0.1f, transform.position.z + nextCheckPointDistance), checkPointPrefab.transform.rotation);
        nextCheckPointDistance += 20f;
        checkPoint = newCheckPoint.transform;
        totalDistance = checkPoint.position.z - thisTranfrom.position.z;
        // Each checkpoint refills the clock to one second more than the previous refill.
        totalTimer++;
        timer = totalTimer;
    }
    /// <summary>
    /// The loop rereads timer each second, so refills during the countdown extend it. At zero,
    /// speed drops by 1 per frame for its whole part (8.7 becomes 0.7 after 8 frames). Then comes
    /// PlayerDead, a one-second wait, the end of the skating animation and GameOver.
    /// </summary>
    private IEnumerator TimerCoroutine ()
    {
        while (timer > 0)
        {
            yield return waitOneSec;
            timer--;
        }
        // Kept for a respawn, which restores it.
        currentSpeed = speed;
        int wholeSpeed = (int) speed;
        for (int i = 0; i < wholeSpeed; i++)
        {
            speed--;
            yield return null;
        }
        // Update's PlayerDead case runs the cleanup on the next frame.
        CurrentState = PlayerStates.PlayerDead;
        yield return waitOneSec;
        playerAnimator.SetBool("skating", false);
        
        Gamecontroller.instance.GameOver();
    }

    // Update is called once per frame
    void Update ()
    {

        // Toggles between paused and normal time: 1 - 1 = 0 and 1 - 0 = 1.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Time.timeScale = 1 - Time.timeScale;
        }





        float remDist = checkPoint.position.z - thisTranfrom.position.z;
        // Progress to the checkpoint. With totalDistance 150 and 90 units left, the bar shows 1 -
        // 0.6 = 0.4.
        Gamecontroller.instance.distanceFillBar.fillAmount = 1 - (remDist / totalDistance);
        score = (int) (thisTranfrom.position.z - startPosZ);
        Gamecontroller.instance.scoreText.text = "Score: " + score;
        // The float cast keeps this from being integer division. With 10 of 20 seconds left it
        // gives 0.5 instead of 0.
        Gamecontroller.instance.timerBar.fillAmount = (float) timer / totalTimer;
        thisPosition = thisTranfrom.position;
        // Rounded z, sent as the sender argument of AddDistance.
        int playerPos = Mathf.RoundToInt(thisPosition.z);
        switch (CurrentState)
        {
            case PlayerStates.Powerup:

                break;
            case PlayerStates.PayerAlive:

                // First alive frame after a start or respawn: forward motion is rebuilt from the
                // current speed and the skating animation starts.
                if (!isStartetd)
                {
                    isStartetd = true;
                    moveDirection = new Vector3(0, 0, speed);
                    playerAnimator.SetBool("skating", true);
                    StartCoroutine(SetRotation());
                }
                if (transform.position.z > 10)
                {
                    speed += stepSpeed * Time.deltaTime;
                    speed = Mathf.Clamp(speed, 0, MaxSpeed);
                }

                if (AccelarationMode)
                {
                    PlayerHorizontalMovement = Input.acceleration.x * Time.deltaTime * accelerationMultipler;
                }
                if (ButtonMode)
                {
                    // If both direction buttons are held, right wins.
                    PlayerHorizontalMovement = rightButtonPress ? 1 : leftButtonPress ? -1 : 0;
                }

                if (Input.GetMouseButtonDown (0))
                {
                    fp = Input.mousePosition;
                }
                if (Input.GetMouseButtonUp (0))
                {
                    lp = Input.mousePosition;
                    // A vertical drag longer than dragDistance is a swipe in its direction.
                    if (Mathf.Abs (lp.y - fp.y) > dragDistance)
                    {
                        (lp.y > fp.y ? AceEvents.OnSwipeUp : AceEvents.OnSwipeDown)?.Invoke (this, null);
                    }
                }

                // A crouch is allowed in the air as well; only jumps require the ground.
                if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S) || Input.GetKeyDown (KeyCode.JoystickButton1))
                {
                    OnDownPress ();
                }

                if (controller.isGrounded)
                {
                    // A swipe or up-button request made in the air stays pending and fires on the
                    // first grounded frame.
                    if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.W) || isSwipePressed || Input.GetKeyDown (KeyCode.JoystickButton0))
                    {
                        OnUpPress ();
                        isSwipePressed = false;
                    }
                }


              // Mathf.Sign returns 1 for zero, so between bursts, when moveDirection.x is 0, the
              // lean target is +10 degrees. Outside ±2.38 units the player straightens more
              // quickly.
              if (thisTranfrom.position.x <= 2.38f && thisTranfrom.position.x >= -2.38f && PlayerHorizontalMovement != 0)
                {
                    thisTranfrom.rotation = Quaternion.Slerp (thisTranfrom.rotation, Quaternion.Euler (0, Mathf.Sign (moveDirection.x) * 10f,
                        0), 0.1f);
                }
                else
                {
                    thisTranfrom.rotation = Quaternion.Slerp
                        (thisTranfrom.rotation, Quaternion.identity, 0.3f);
                }

                if (AceEvents.AddDistance != null)
                    AceEvents.AddDistance.Invoke(playerPos, null);

                AceEvents.AceActionCall.Invoke("DistTween", null);

                break;

            // A one-frame cleanup that stops any burst, releases the skateboard and zeroes forward
            // and sideways motion, then moves on to empty so it does not run again.
            case PlayerStates.PlayerDead:
                //Stop movement	
                if (horizontalMovementCoroutine != null)
                {
                    StopCoroutine(horizontalMovementCoroutine);
                }
                isStartetd = false;
                // The stopped burst never reaches its own reset, so lane changes are unlocked
                // here.
                canChangeLane = true;
                skateBoardTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                skateBoardTransform.GetComponent<BoxCollider>().enabled = true;
                moveDirection.z = 0;
                moveDirection.x = 0;
                CurrentState = PlayerStates.empty;
                MagnetParticle.SetActive(false);
                break;

            case PlayerStates.Idle:

                break;
        }


        // This clamps the height (y). Sideways position is limited to -2.4..2.6.
        float clampedYValue = Mathf.Clamp(thisPosition.y, 0.6f, 3f);
        // Uses the position saved before the switch, which none of the cases change.
        thisTranfrom.position = new Vector3(Mathf.Clamp(thisPosition.x, -2.4f, 2.6f), clampedYValue, thisPosition.z);

        // Idle (pause) freezes the controller. Every other state, including empty after death,
        // still gets gravity and Move.
        if (CurrentState != PlayerStates.Idle)
        {
            // Only the alive player steers, while a button is held or the device is tilted.
            buttonDown = CurrentState == PlayerStates.PayerAlive && PlayerHorizontalMovement != 0;
            // The input value at the moment of starting is locked in for the whole burst, so later
            // changes wait for the next burst.
            if (buttonDown && canChangeLane)
            {
                canChangeLane = false;
                horizontalMovementCoroutine = StartCoroutine(HorizontalMovementCoroutine(PlayerHorizontalMovement));
            }
            //Apply gravity
            moveDirection.y -= gravity * Time.deltaTime;
            //Move controller
            controller.Move(moveDirection * Time.deltaTime);
            // After each move the height is forced back to 0.7.
            var p = thisTranfrom.position;
            p.y = 0.7f;
            thisTranfrom.position = p;
        }

    }

    private IEnumerator SetRotation ()
    {
        yield return new WaitForEndOfFrame ();

    }
    /// <summary>
    /// Three 0.05-second steps of sideways speed movement * HorizontalSpeed, then sideways motion
    /// stops. With a button value of -1 and HorizontalSpeed 4, the player moves about 4 * 0.15 =
    /// 0.6 units left. Each step also resets moveDirection.y to 0.
    /// </summary>
    private IEnumerator HorizontalMovementCoroutine (float movement)
    {
        //Code to change lanes

        for (int i = 0; i < 3; i++)
        {
            moveDirection = new Vector3(movement * HorizontalSpeed, 0, speed);
            yield return wait;
        }
        canChangeLane = true;
        moveDirection = new Vector3(0, 0, speed);
    }

    /// <summary>
    /// Update checks the flag on the next grounded alive frame.
    /// </summary>
    private void SwipeUp (object Obj, EventArgs Args)
    {

            if (AccelarationMode)
            {
                isSwipePressed = true;
            }

    }

    private void SwipeDown (object Obj, EventArgs Args)
    {
        if (AccelarationMode)
        {
            OnDownPress();
        }
    }

    /// <summary>
    /// The shorter controller is restored to StandingHeight and StandingPosition by the callback.
    /// Overlapping presses each schedule their own restore.
    /// </summary>
    private void OnDownPress ()
    {
        // The Bend state plays and the controller stays low for downAnim seconds.
        playerAnimator.Play (downStateValue);
        controller.height = DownHeight;
        controller.center = DownPosistion;
        StartCoroutine (AceHelper.waitThenCallback (downAnim, () =>
        {
            controller.height = StandingHeight;
            controller.center = StandingPosition;
        }));
    }

    /// <summary>
    /// Sets upward velocity; gravity in Update then reduces it every frame.
    /// </summary>
    private void OnUpPress ()
    {
        moveDirection.y = jumpSpeed;
        if (AceEvents.playSingleshotsounds != null)
        {
            AceEvents.playSingleshotsounds("Jump", null);
        }
    }

    /// <summary>
    /// Each button is told apart by a substring of the sender's string form, so a name holding more
    /// than one key is handled by the first match in this order. The pause check runs in either
    /// control mode.
    /// </summary>
    private void OnButtonDown(object obj, EventArgs args)
    {
        if (ButtonMode)
        {
            if (obj.ToString().Contains("Button_Down"))
            {
                OnDownPress();
            } else if (obj.ToString().Contains("Button_Up"))
            {
                isSwipePressed = true;
            } else if (obj.ToString().Contains("Button_Right"))
            {
                rightButtonPress = true;
            } else if (obj.ToString().Contains("Button_Left"))
            {
                leftButtonPress = true;
            }
        }

        if (obj.ToString().Contains("pause"))
        {
            CurrentState = PlayerStates.Idle;
        }

    }


    private void OnButtonUp(object obj, EventArgs args)
    {


        // The down button has no release action, because the crouch ends on its own timer.
        if (ButtonMode)
        {
            if (obj.ToString().Contains("Button_Down"))
            {
            }
            else if (obj.ToString().Contains("Button_Up"))
            {
                isSwipePressed = false;
            }
            else if (obj.ToString().Contains("Button_Right"))
            {
                rightButtonPress = false;
            }
            else if (obj.ToString().Contains("Button_Left"))
            {
                leftButtonPress = false;
            }
        }

    }




    /// <summary>
    /// Puts the board back on the player and returns the player 10 units back at x = 0 in the alive
    /// state. Update then repeats the first-frame setup because the death cleanup cleared
    /// isStartetd. The countdown restarts only if time had run out; otherwise it keeps running.
    /// Collisions between layers 8 and 9 are ignored, with flicker shown, for three seconds.
    /// </summary>
    public void RespwanPlayer (object Obj, EventArgs Args)
    {
        Debug.Log ("respawn called in player ");
        skateBoardTransform.parent = thisTranfrom;
        skateBoardTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        skateBoardTransform.GetComponent<BoxCollider>().enabled = false;
        skateBoardTransform.localPosition = skateBoardPOS;
        skateBoardTransform.localEulerAngles = skateBoardRot;

        isPlayerDead = false;
        thisTranfrom.position = new Vector3 (0, 1, thisTranfrom.position.z - 10f);
        CurrentState = PlayerStates.PayerAlive;
        // After a time-out, the countdown starts again with a full timer and the speed from before
        // the slowdown.
        if (timer <= 0)
        {
            timer = totalTimer;
            speed = currentSpeed;
            StopCoroutine (timerCoroutine);
            timerCoroutine = StartCoroutine (TimerCoroutine ());
        }
        flicker.enabled = true;
        iGnoreCollisions = true;
        Physics.IgnoreLayerCollision (8, 9, true);


        StartCoroutine(AceHelper.waitThenCallback(3f,()=> { 

            iGnoreCollisions = false;
            flicker.enabled = false;
            flicker.mesh.enabled = true;
            Physics.IgnoreLayerCollision(8, 9, false);
        }));

    }

    /// <summary>
    /// Runs one second after a combo pickup.
    /// </summary>
    private void DisbaleComboText ()
    {
        Gamecontroller.instance.comboIncText.SetActive (false);
        comboParticle.Stop();
        comboParticle.gameObject.SetActive(true);

    }

    /// <summary>
    /// Scheduled 12 seconds after the third power-up. Invoke counts scaled time, so at a timeScale
    /// of 1.5 this is 8 real seconds. It sets speed to a fixed 10 instead of the speed before the
    /// power-up.
    /// </summary>
    private void DisbalePowerupState()
    {

        for (int i = 0; i < 3; i++)
        {
            Gamecontroller.instance.powerupImages[i].sprite = Gamecontroller.instance.powerupSpriteDisbale;
        }

        Gamecontroller.instance.playerCameraAnimator.enabled = false;
        CurrentState = PlayerStates.PayerAlive;
        Time.timeScale = 1f;
        HorizontalSpeed = 4f;
        thunderParticle.Stop ();
        Gamecontroller.instance.playerTrigger.SetActive(false);
        speed = 10f;
    }

    private void OnTriggerEnter (Collider incoming)
    {


        // Pickups are only registered in the alive state, checkpoints also during Powerup, so a
        // power-up never skips the refill. Nothing is counted during Idle or after death.
        if (CurrentState != PlayerStates.PayerAlive && !(CurrentState == PlayerStates.Powerup && incoming.CompareTag (checkPointTag)))
            return;
        // The name is saved for the coin check, which runs after the tag branches, so an object
        // that has a tag and a name containing "coin" is handled by both.
        var name = incoming.name;

        if (incoming.CompareTag (checkPointTag))
        {
            GenerateCheckPoint();
       
            SoundManager.instance.PlayOneShotClip(SoundManager.instance.checkpointClip);
           

           
        } else if (incoming.CompareTag (comboTag))
        {
            Gamecontroller.instance.comboIncText.SetActive (true);
            Invoke (nameof (DisbaleComboText), 1f);
            comboParticle.gameObject.SetActive(true);
            comboParticle.Play();
            // Turning off the collider makes each combo count once; its sprite and first child's
            // sprite are greyed to show it has been used.
            incoming.enabled = false;
            incoming.GetComponent<SpriteRenderer> ().color = Color.grey;
            incoming.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = Color.grey;

            comboScore += 100;

        }
        else if (incoming.CompareTag(powerupTag))
        {
            Destroy (incoming.gameObject);
            powerupParticle.Play ();
            // Lights the icon at the current count before incrementing it, so the pickups fill
            // icons 0, 1 and 2 in order.
            Gamecontroller.instance.powerupImages [powerupCounter].sprite = Gamecontroller.instance.powerupSpriteColor;
            powerupCounter++;

            // On the third pickup, the game runs at 1.5x speed, gains 3 seconds, and enters
            // Powerup. In that state obstacle hits are ignored and only checkpoints still
            // register.
            if (powerupCounter >= 3)
            {
                Gamecontroller.instance.playerCameraAnimator.enabled = true;
                Gamecontroller.instance.playerCameraAnimator.SetBool("powerup", true);
                powerupCounter = 0;
                Time.timeScale = 1.5f;
                thunderParticle.Play ();
                HorizontalSpeed = 4f;
                timer += 3;
                CurrentState = PlayerStates.Powerup;
                Gamecontroller.instance.playerTrigger.SetActive(true);
                Invoke(nameof(DisbalePowerupState), 12f);
            }

        }

        // Coins are recognised by a case-sensitive "coin" substring in the object's name, not by
        // tag. The coin receives its position and the player's transform.
        if (name.Contains ("coin"))
        {
            AceEvents.AceActionCall.Invoke("playCoinParticle", null);
            coinControl c = incoming.GetComponent<coinControl>();
            c.Pos = incoming.transform.position;
            c.playerTaransform = thisTranfrom;

            if (AceEvents.AddCoins != null)
            {
                AceEvents.AddCoins(CoinMultipler, null);
            }
            if (AceEvents.AddScore != null)
            {
                // Every coin adds 3 to the score, whatever the multiplier.
                AceEvents.AddScore(3, null);
            }
            if (AceEvents.playSingleshotsounds != null)
            {
                AceEvents.playSingleshotsounds("Coin", null);
            }
            AceEvents.AceActionCall.Invoke("CoinTween", null);
            AceEvents.AceActionCall.Invoke("ScoreTween", null);
        }

    }

    private void DisablePowerupState ()
    {
      
        CurrentState = PlayerStates.PayerAlive;
    }

    /// <summary>
    /// Only hits in the alive state count. An obstacle without a Rigidbody gets one with mass 15,
    /// then is pushed away from the player with a force of speed * 100 (800 at speed 8) within a
    /// radius of 5.
    /// </summary>
    private void OnControllerColliderHit (ControllerColliderHit incoming)
    {
        if (CurrentState != PlayerStates.PayerAlive)
            return;
        incomingName = incoming.transform.name;
        if (incomingName.Contains(obstacleName)) {

            if(incoming.rigidbody == null)
            {
                incoming.gameObject.AddComponent<Rigidbody>();
                incomingRigidBody = incoming.gameObject.GetComponent<Rigidbody>();
                incomingRigidBody.mass = 15;

            }

             // The cached body is replaced whenever the hit object differs from the one it belongs
             // to.
             if (incomingRigidBody == null || incomingRigidBody.gameObject != incoming.gameObject)
            incomingRigidBody = incoming.gameObject.GetComponent<Rigidbody>();
            
            if (isPlayerOnShieldPower)
            {
                incomingRigidBody.AddExplosionForce(speed * 100, thisPosition, 5f);
            }
            else
            {
                incomingRigidBody.AddExplosionForce(speed * 100, thisPosition, 5f);
            }
        }

        // A hit costs the player only when collisions are not being ignored after a respawn and
        // the shield is off.
        if (incomingName.Contains (obstacleName) && CurrentState == PlayerStates.PayerAlive && !iGnoreCollisions && !isPlayerOnShieldPower)
        {

                if (CurrentState == PlayerStates.PayerAlive)
                {
                   
                        obstacleHitParticle.Play();
                    if (!isInCollision)
                    {
                        isInCollision = true;
                        StartCoroutine(MoveBack());
                        SoundManager.instance.PlayOneShotClip(SoundManager.instance.hitClip);
                    }
                   
                }
                else if (CurrentState == PlayerStates.Powerup)
                {

                Rigidbody obstaceRigidbody = incoming.gameObject.GetComponent<Rigidbody>();
                if(obstaceRigidbody != null)
                {
                    obstaceRigidbody.AddForce(forceVector);

                }

                }
         
        }
    }

    /// <summary>
    /// Freezes speed, then moves the player back 15 steps of 0.25, 3.75 units in all, and holds
    /// that spot for 10 more steps with the camera shaking. Speed is saved as an int, so 8.7 comes
    /// back as 8.
    /// </summary>
    private IEnumerator MoveBack ()
    {
     
        Gamecontroller.instance.playerCameraAnimator.enabled = true;
        Gamecontroller.instance.playerCameraAnimator.Rebind();
        Gamecontroller.instance.playerCamera.shakeCam = true;
        int originalSpeed = (int) speed;
        speed = 0;
        Vector3 pos = thisTranfrom.position;
        for (int i = 0; i < 15; i++)
        {
            yield return waitForFrame;
            pos.z -= 0.25f;
            thisTranfrom.position = pos;
        }

        
        for (int i = 0; i < 10; i++)
        {
            yield return waitForFrame;
            thisTranfrom.position = pos;
        }
        Gamecontroller.instance.playerCameraAnimator.enabled = false;

        speed = originalSpeed;
        isInCollision = false;
    }

    IEnumerator CameraShake (float duration, float magnitude)
    {
        Vector3 originalPos = Camera.main.transform.position;

        float elapsed = 0f;

        while (elapsed < duration)
        {
            // The integer overload of Random.Range excludes its maximum, so each offset is
            // -magnitude or 0.
            float x = UnityEngine.Random.Range (-1, 1) * magnitude;
            float y = UnityEngine.Random.Range (-1, 1) * magnitude;
            Camera.main.transform.position = new Vector3 (x, y, originalPos.z);
            yield return null;
            elapsed += Time.deltaTime;
        }
          transform.position = originalPos;
    }
    /// <summary>
    /// Turns off the magnet visuals and flag, raises switchOFFMagnetPower with no sender, and stops
    /// the matching looping sound if anyone is listening.
    /// </summary>
    private void switchOffMagnet ()
    {
        MagnetParticle.SetActive(false);
        MagnetPower.SetActive (false);
        isMagnetActive = false;
        if (switchOFFMagnetPower != null)
        {
            switchOFFMagnetPower (null, null);
        }
        if(AceEvents.stoploopsounds != null)
        {
            AceEvents.stoploopsounds ("MganetLoop", null);
        }
    }

    private void ResetCoinMultipler ()
    {
        CoinMultipler = 1;
        isMultiplierActive = false;
    }

    private void SwitchOffShield ()
    {
        isPlayerOnShieldPower = false;
        ShieldPower.SetActive (false);
        if (AceEvents.stoploopsounds != null)
        {
            AceEvents.stoploopsounds("ShieldLoop", null);
        }
    }

    /// <summary>
    /// Ending the boost also clears the shield flag, restores speed from currentSpeed, and turns
    /// collisions between layers 8 and 9 back on.
    /// </summary>
    private void SwitchOffBoost ()
    {
        BoostPwr = false;
        isPlayerOnShieldPower = false;
        BoostPower.SetActive (false);
        speed = currentSpeed;
        Physics.IgnoreLayerCollision (8, 9, false);
        if (AceEvents.stoploopsounds != null)
        {
            AceEvents.stoploopsounds("BoostLoop", null);
        }

        BoostPickUpParticle.SetActive(false);
    }

    private void GameEnd ()
    {
        if (AceEvents.OnGameEnd != null)
        {
            AceEvents.OnGameEnd (null, null);
        }
    }

    /// <summary>
    /// Only sets the state; Update's first alive frame then starts the motion and the animation.
    /// </summary>
    private void OnGameStart (object obj, EventArgs args) {
        CurrentState = PlayerStates.PayerAlive;
    }
}
