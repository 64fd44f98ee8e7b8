/*
 * Reads player input in Update and moves a CharacterController in FixedUpdate. While the dynamo is
 * in use, E taps crank it: the gap between taps sets the crank animation speed and adds energy,
 * and F (unless energy is low) or a full charge ends the session. Otherwise, pressing F or running
 * low on energy starts a session and sets stopMovement, which keeps OldMove from moving the
 * player. Outside a session, Update also handles the journal, debug keys, the free camera,
 * weapons, combat stances, attack timing and sprinting. jumpPressed, turboShift and stopMovement
 * are set in Update and read in the following physics step, where OldMove applies walking, gravity
 * and the jump arc and subtracts the distance moved from energy.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    private enum MovementState
    {
        Idle, Running, Jumping, Falling
    }
    /// <summary>
    /// OldMove overwrites this on every step it runs, with 20 while turboShift is set and 8
    /// otherwise.
    /// </summary>
    public float movementSpeed = 8.0f;
    public float turnSpeed;
    public float mouseTurnMult;
    public float jumpSpeed;
    public float jumpHeight;
    public float jumpDelay;
    public bool holdingObject = false;
    /// <summary>
    /// Length of the walking step at takeoff; during the jump it is added each step along
    /// jumpForward.
    /// </summary>
    private float v0;
    private float jumpStartTime;
    private Vector3 jumpForward;
    private bool jumping = false;
    // A Space press seen in Update, kept for the next physics step.
    private bool jumpPressed = false;
    private CharacterController controller;
    private Animator animator;
    private Player player;
    /// <summary>
    /// Time of the last E tap in the current cranking session; 0 means no tap yet.
    /// </summary>
    private float buttonPressed = 0;
    /// <summary>
    /// Time the left mouse button last went down; the release measures how long it was held.
    /// </summary>
    private float attackPressed = 0;
    private bool turboShift = false;
    private bool stopMovement = false;
    /// <summary>
    /// Screenshot counter, so successive F12 presses write 1_sc.jpg, 2_sc.jpg and so on into the
    /// data folder.
    /// </summary>
    private int sc = 0;
    /// <summary>
    /// State for the NewMove state machine; OldMove and Move do not read it.
    /// </summary>
    private MovementState movement = MovementState.Idle;
    /// <summary>
    /// Seconds spent airborne, used to scale gravity in FallingMove and Move; both reset it to 0 on
    /// landing.
    /// </summary>
    private float verticalSpeed = 0.0f;

    // Use this for initialization
    void Awake () {
        this.controller = GetComponent<CharacterController>();
        this.animator = GetComponent<Animator>();
        this.player = GetComponent<Player>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            jumpPressed = true;
        }
        if (Input.GetKeyDown(KeyCode.F12))
        {
            Application.CaptureScreenshot(Application.dataPath + "/" + (++sc) + "_sc.jpg");
        }
        animator.SetBool("HoldingObject", holdingObject);

        bool pressedF = Input.GetKeyDown(KeyCode.F);

        if (player.GetDynamo().inUse)
        {
            // && binds tighter than ||, so this reads (F pressed and energy not low) or energy
            // full: F cannot end a session while energy is low, but a full charge always ends it.
            // The return skips the rest of Update for this frame.
            if(pressedF && !player.HasLowEnergy() || player.HasFullEnergy())
            {
                player.GetDynamo().StopAnimating();
                stopMovement = false;
                return;
            }

            float timeE = Time.time;
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Gap since the last tap picks the speed: over 0.25 s gives 1, over 0.18 s gives
                // 2, over 0.1 s gives 3, anything shorter gives 4. On the first tap buttonPressed
                // is 0, so the gap is Time.time itself, which gives speed 1 once play has run past
                // a quarter second.
                if (timeE - buttonPressed > 0.25f)
                {
                    player.GetDynamo().SetAnimationSpeed(1);
                }
                else if (timeE - buttonPressed > 0.18f)
                {
                    player.GetDynamo().SetAnimationSpeed(2);
                }
                else if(timeE - buttonPressed > 0.1f)
                {
                    player.GetDynamo().SetAnimationSpeed(3);
                }
                else if(timeE - buttonPressed > 0.0f)
                {
                    player.GetDynamo().SetAnimationSpeed(4);
                }
                // While no tap of this session has been recorded (buttonPressed is 0), no energy is
                // added. After that, each tap adds the seconds since the previous tap, so 0.2 s
                // between taps adds 0.2.
                if(buttonPressed != 0)
                {
                    player.AddEnergy(timeE - buttonPressed);
                }
                buttonPressed = timeE;
            }
            else
            {
                // With no tap this frame and more than 0.3 s since the last one, the crank
                // animation stops.
                if(timeE - buttonPressed > 0.3f)
                {
                    player.GetDynamo().SetAnimationSpeed(0);
                }
            }
        }
        else
        {
            // A session cannot start mid-jump, so an airborne player finishes the jump first.
            if (!jumping)
            {
                // Low energy forces a session even without F; the journal is closed first.
                if (pressedF || player.HasLowEnergy())
                {
                    if (player.GetJournal().inUse)
                    {
                        player.GetJournal().CloseJournal();
                    }
                    player.GetDynamo().AnimateHorsePower();
                    stopMovement = true;
                    // Each cranking session starts with no tap recorded.
                    buttonPressed = 0;
                    return;
                }
            }

            if (Input.GetKeyDown(KeyCode.J))
            {
                if (player.GetJournal().inUse)
                {
                    player.GetJournal().CloseJournal();
                }
                else
                {
                    player.GetJournal().OpenJournal();
                }
            }

            // GetKey, not GetKeyDown, so holding Escape keeps calling Quit.
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }

            if (Input.GetKeyDown(KeyCode.F1))
            {
                GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
            }

            if (Input.GetKeyDown(KeyCode.F2))
            {
                Screen.showCursor = !Screen.showCursor;
            }

            // F3 to F5 move the player to scene objects by name; GameObject.Find returns null when
            // no such object exists.
            if (Input.GetKeyDown(KeyCode.F3))
            {
                this.transform.position = GameObject.Find("Spot1").transform.position;
            }

            if (Input.GetKeyDown(KeyCode.F4))
            {
                this.transform.position = GameObject.Find("Spot2").transform.position;
            }

            if (Input.GetKeyDown(KeyCode.F5))
            {
                this.transform.position = GameObject.Find("Spot3").transform.position;
            }


            // F6 swaps the camera between this player and the object named "FreeObject", switching
            // FreeMovement and this CharacterController in opposite directions so that only one of
            // them drives movement.
            if (Input.GetKeyDown(KeyCode.F6))
            {
                ThirdPersonCameraController c = FindObjectOfType<ThirdPersonCameraController>();
                if (c.followedObject == this.transform)
                {
                    c.followedObject = GameObject.Find("FreeObject").transform;
                    c.followObjectRotation = false;
                    c.ignoreColliders = true;
                    GameObject.Find("FreeObject").GetComponent<FreeMovement>().enabled = true;
                    GetComponent<CharacterController>().enabled = false;
                }
                else
                {
                    c.followedObject = this.transform;
                    c.followObjectRotation = true;
                    c.ignoreColliders = false;
                    GameObject.Find("FreeObject").GetComponent<FreeMovement>().enabled = false;
                    GetComponent<CharacterController>().enabled = true;
                }

            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                player.SwitchWeapons();
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                player.DropMainWeapon();
            }

            // Releasing H toggles the stance between 0 and 1 and mirrors it into the Attack
            // parameter; this is ignored while an object is held.
            if (!holdingObject && Input.GetKeyUp(KeyCode.H))
            {
                int state = player.combatSystem.GetState();
                if (state == 0)
                {
                    Debug.Log("Relaxed to ready");
                    player.combatSystem.SetReady();
                    player.GetComponent<Animator>().SetInteger("Attack", 1);
                }
                else if (state == 1)
                {
                    Debug.Log("Ready to Relaxed");
                    player.combatSystem.SetRelaxed();
                    player.GetComponent<Animator>().SetInteger("Attack", 0);
                }
            }
            else
            {
                // On every other frame, a stance above 0 is copied into Attack, so the animator
                // follows changes made by the combat system.
                int state = player.combatSystem.GetState();
                if (state > 0)
                {
                    player.GetComponent<Animator>().SetInteger("Attack", state);
                }
            }

            // Runs before the press check below, so attackPressed still holds the time of the
            // press being released. Example: held 0.3 s with no weak attack allowed, the press
            // falls through to the strong check, because 0.3 < 1.5.
            if (Input.GetKeyUp(KeyCode.Mouse0) && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            {
                if (Time.time - attackPressed < 0.5f
                    && player.combatSystem.CanWeakAttack(Time.time))
                {
                    player.combatSystem.SetWeak(Time.time);
                }
                else if (Time.time - attackPressed < 1.5f
                    && player.combatSystem.CanStrongAttack(player.mainWeapon))
                {
                    player.combatSystem.SetStrong();
                }
            }

            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                attackPressed = Time.time;
            }

            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                this.turboShift = true;
            }

            if (Input.GetKeyUp(KeyCode.LeftShift))
            {
                this.turboShift = false;
            }
        }
    }


    /// <summary>
    /// Disabling the component stops Unity from calling its Update and FixedUpdate.
    /// </summary>
    public void SetDead()
    {
        animator.SetBool("Dead", true);
        this.enabled = false;
    }

    void FixedUpdate()
    {
        if (this.enabled)
        {
            OldMove();
        }
        // Cleared after every physics step, whether or not movement ran, so one Space press is
        // acted on in at most one step.
        jumpPressed = false;
    }

    private void OldMove()
    {
        // No movement while the combat state is above 1, during a dynamo session, or when dead.
        if (player.combatSystem.GetState() > 1 || stopMovement || player.IsDead())
        {
            return;
        }

        movementSpeed = turboShift ? 20 : 8;
        float turn = 0;


        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this is a per-step
        // distance in local space.
        float horizontalMovement = Input.GetAxis("Horizontal") * Time.deltaTime * movementSpeed;
        float verticalMovement = Input.GetAxis("Vertical") * Time.deltaTime * movementSpeed;
        // Per-step gravity drop, e.g. -9.81 × 0.02 = -0.196 at a 0.02 s step.
        float gravity = Physics.gravity.y * Time.deltaTime;
        Vector3 theMove = new Vector3(horizontalMovement, 0, verticalMovement);

        if(jumpPressed && controller.isGrounded)
        {
            // Toggles jumping; because it needs a grounded controller, it normally starts a jump.
            jumping = jumping ? false : true;
            v0 = theMove.magnitude;
            jumpStartTime = Time.time;
            jumpForward = player.gameObject.transform.forward;
        }

        if(jumping)
        {
            float t = Time.time - jumpStartTime;
            // Vertical step is jumpSpeed·dt minus 4.905·t² (half of 9.81). Example with jumpSpeed
            // 10 and dt 0.02: 0.2 up at t = 0, 0.004 at t = 0.2 s, and downward after that.
            gravity = jumpSpeed * Time.deltaTime - 4.905f * t * t;
            // Forward momentum is the walking step captured at takeoff (already scaled by the frame
            // time) along the world facing at takeoff, so it is added after the turn into world space.
            controller.Move(transform.TransformDirection(new Vector3(turn, gravity, verticalMovement)) + jumpForward * v0);
            animator.SetBool("Jumping", jumping);

            // t != 0 keeps a jump from ending on its takeoff step, while the controller is still
            // grounded.
            if(controller.isGrounded && t != 0) jumping = false;
        }
        else
        {
            // Turning only happens on the ground, and only while the right mouse button is held.
            if (Input.GetMouseButton(1))
            {
                turn = Input.GetAxis("Mouse X") * turnSpeed * mouseTurnMult;
            }
            gameObject.transform.Rotate(0, turn, 0);
            if (theMove.magnitude != 0)
            {
                animator.SetFloat("Speed", horizontalMovement / (player.combatSystem.GetState() > 1 ? 8 : 1));
            }
            else
            {
                animator.SetFloat("Speed", 0);
            }

            // Direction takes the sideways step; Speed is set from the forward step on the next
            // line.
            animator.SetFloat("Direction", horizontalMovement);
            animator.SetFloat("Speed", verticalMovement / (player.combatSystem.GetState() > 1 ? 8 : 1));
            animator.SetBool("Jumping", jumping);
            Vector3 mov = new Vector3(horizontalMovement, gravity, verticalMovement);
            // While airborne and not jumping, the input step is dropped, so the player only falls.
            if (!controller.isGrounded)
            {
                mov = new Vector3(0, gravity, 0);

            }
            controller.Move(transform.TransformDirection(mov));
            // On the ground energy drops by the horizontal distance, e.g. a 0.16 step costs 0.16;
            // in the air the fall distance is charged instead.
            if (controller.isGrounded) mov.y = 0;
            player.SubstractEnergy(mov.magnitude);
        }
    }

    /// <summary>
    /// Samples raw axes and Space as 1 or 0, then dispatches on movement; handlers that change
    /// state may call NewMove again to act on the new state in the same call.
    /// </summary>
    private void NewMove()
    {
        float rawx = Input.GetAxisRaw("Horizontal");
        float rawz = Input.GetAxisRaw("Vertical");
        float rawj = Input.GetKeyDown(KeyCode.Space) ? 1 : 0;

        Debug.Log("State of movement = " + movement);
        switch (movement)
        {
            case MovementState.Idle:
                IdleMove(rawx, rawz, rawj);
                break;
            case MovementState.Falling:
                FallingMove();
                break;
            case MovementState.Running:
                RunningMove(rawx, rawz, rawj);
                break;
            case MovementState.Jumping:
                JumpingMove(rawj);
                break;
        }
    }

    /// <summary>
    /// Only chooses the next state; it adds no upward motion.
    /// </summary>
    private void JumpingMove(float rawj)
    {
        if (controller.isGrounded)
        {
            movement = MovementState.Idle;
        }
        else
        {
            movement = MovementState.Falling;
        }
    }

    private void RunningMove(float rawx, float rawz, float rawj)
    { 
        if (rawj != 0)
        {
            movement = MovementState.Jumping;
            NewMove();
            return;
        }
        if (rawx == 0 && rawz == 0)
        {
            movement = MovementState.Idle;
            return;
        }

        // Normalizing below cancels deltaTime, so each call moves movementSpeed units in the input
        // direction. Example: both axes at 1 give (0.707, 0, 0.707) × 8 before the turn into world
        // space.
        float x = rawx * Time.deltaTime;
        float z = rawz * Time.deltaTime;
        float y = controller.isGrounded ? 0 : Physics.gravity.y;

        Vector3 preRotateTranslate = new Vector3(x, 0, z);
        Vector3 translate = preRotateTranslate.normalized * movementSpeed;
        Vector3 mov = transform.TransformDirection(translate);

        animator.SetFloat("Speed", mov.magnitude);
        animator.SetFloat("Direction", translate.normalized.x);

        float altitude = 0;
        // Airborne with more than 3 units of clearance below switches to falling; with less, the
        // step is pulled down by gravity × altitude, e.g. 2 units gives about 19.6 units down.
        if (!controller.isGrounded)
        {
            altitude = CalculateAltitude();
            if (altitude > 3f)
            {
                movement = MovementState.Falling;
                NewMove();
                return;
            }
        }

        controller.Move(mov + (Vector3.up * y * altitude));
    }

    private void FallingMove()
    {
        // Keeps the controller's current horizontal velocity and uses it as this call's
        // displacement.
        Vector3 vel = controller.velocity;

        if (!controller.isGrounded)
        {
            animator.SetBool("Falling", true);
            verticalSpeed += Time.deltaTime;
            // Fall step grows with time in the air, e.g. after 0.5 s with dt 0.02: -9.81 × 0.5 ×
            // 0.02 = -0.098.
            vel.y = Physics.gravity.y * verticalSpeed * Time.deltaTime;

            if (vel.y > 0)
            {
                Debug.Log("Wtf, moving back up.");
            }

            controller.Move(vel);
        }
        else
        {
            // Landing resets the fall timer and goes straight back through Idle.
            verticalSpeed = 0;
            animator.SetBool("Falling", false);
            movement = MovementState.Idle;
            NewMove();
        }
    }

    /// <summary>
    /// Checks are ordered so the last match wins: jump beats running, and running beats falling.
    /// </summary>
    private void IdleMove(float rawx, float rawz, float rawj)
    {
        if (!controller.isGrounded)
        {
            movement = MovementState.Falling;
        }
        if (rawx != 0 || rawz != 0)
        {
            movement = MovementState.Running;
        }
        if (rawj != 0)
        {
            movement = MovementState.Jumping;
        }
    }

    private float CalculateAltitude()
    {
        // Ray from the player along the gravity direction; the hit distance gives the clearance
        // below.
        Ray r = new Ray(transform.position, Physics.gravity);
        RaycastHit hit;

        if (Physics.Raycast(r, out hit))
        {
            Debug.Log(hit.collider);
        }

        return hit.distance;

    }

    /// <summary>
    /// Variant of OldMove that reads Space directly, scales gravity by verticalSpeed and keeps the
    /// input step while airborne.
    /// </summary>
    private void Move()
    {
        float turn = 0;


        float horizontalMovement = Input.GetAxis("Horizontal") * Time.deltaTime * movementSpeed;
        float verticalMovement = Input.GetAxis("Vertical") * Time.deltaTime * movementSpeed;
        float gravity = Physics.gravity.y * verticalSpeed * Time.deltaTime;
        Vector3 theMove = new Vector3(horizontalMovement, 0, verticalMovement);

        if (Input.GetKeyDown(KeyCode.Space) && controller.isGrounded)
        {
            jumping = jumping ? false : true;
            v0 = theMove.magnitude;
            jumpStartTime = Time.time;
            jumpForward = player.gameObject.transform.forward;
        }

        if (jumping)
        {
            float t = Time.time - jumpStartTime;
            gravity = jumpSpeed * Time.deltaTime - 4.905f * t * t;
            // Jump momentum is added to the local step before TransformDirection, so it follows
            // the current rotation rather than the world facing at takeoff.
            turn += jumpForward.x * v0 * Time.deltaTime;
            verticalMovement += jumpForward.z * v0 * Time.deltaTime;
            controller.Move(transform.TransformDirection(new Vector3(turn, gravity, verticalMovement)));
            animator.SetBool("Jumping", jumping);

            if (controller.isGrounded && t != 0) jumping = false;
        }
        else
        {
            if (Input.GetMouseButton(1))
            {
                turn = Input.GetAxis("Mouse X") * turnSpeed * mouseTurnMult;
            }
            gameObject.transform.Rotate(0, turn, 0);
            if (theMove.magnitude != 0)
            {
                animator.SetFloat("Speed", horizontalMovement);
            }
            else
            {
                animator.SetFloat("Speed", 0);
            }

            animator.SetFloat("Direction", horizontalMovement);
            animator.SetFloat("Speed", verticalMovement);
            animator.SetBool("Jumping", jumping);
            Vector3 mov = new Vector3(horizontalMovement, gravity, verticalMovement);
            if (!controller.isGrounded)
            {
                mov = new Vector3(0, gravity, 0);

            }
            if (controller.isGrounded)
            {
                mov.y = 0;
                verticalSpeed = 0;
                controller.Move(transform.TransformDirection(mov));
            }
            else
            {
                // Airborne: the horizontal step and the fall are applied as two separate Move
                // calls.
                verticalSpeed += Time.deltaTime;
                Vector3 movF = new Vector3(horizontalMovement, 0, verticalMovement);
                controller.Move(transform.TransformDirection(movF));
                controller.Move(transform.TransformDirection(new Vector3(0, mov.y, 0)));
            }
            player.SubstractEnergy(mov.magnitude);
        }
    }
}
