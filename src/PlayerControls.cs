using UnityEngine;




[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]

public class PlayerControls : MonoBehaviour
{
    public bool tester;    
    bool wasGrounded;
    float m_StepCycle;
    float m_NextStep;
    [SerializeField]
    float m_StepInterval;
    [SerializeField]
    float verticalVelocity;
    [SerializeField]
    float speed;
    [SerializeField]
    [Range(0f, 1f)] private float m_RunstepLenghten;
    float moveX;
    float moveZ;
    float camX;
    float camY;
    bool isWalking;
    [SerializeField]
    float sneakingSpeed = 4f;
    [SerializeField]
    float walkingSpeed = 6f;
    [SerializeField]
    float runSpeed = 8f;
    [SerializeField]
    float jumpForce = 8f;
    bool m_cursorIsLocked = true;
    public float GaravityFactor = 0.75f;
    public KeyCode RunKey = KeyCode.LeftShift;
    public KeyCode SneakingKey = KeyCode.LeftAlt;
    float sensitivity = 2f;
    public AudioClip[] StepSounds;
    public AudioClip jumpSound;
    public AudioClip landingSound;


    CharacterController m_CharacterController;
    AudioSource m_AudioSource;
    Camera m_Camera;
    PlayerManager playerManager;
    PlayerStats playerStats;



    private void Start()
    {
        playerStats = new PlayerStats();
        playerManager = GetComponent<PlayerManager>();
        m_StepCycle = 0f;
        // Starts at 0, so the first moving frame already passes the threshold and plays a step.
        m_NextStep = m_StepCycle / 2f;
        m_AudioSource = GetComponent<AudioSource>();
        m_Camera = Camera.main;
        m_CharacterController = GetComponent<CharacterController>();
         
         

    }
    private void Update()
    {
        // Movement locked by a respawn is unlocked once the controller touches ground.
        if (m_CharacterController.isGrounded)
        {
            playerManager.CanMove = true;
        }
        tester = m_CharacterController.isGrounded;
        Move();
        Jump();
        UpdateCursor();

        if(!Input.GetKey(RunKey) && !Input.GetKey(SneakingKey))
        {
            isWalking = true;
        }

        else
        {
            isWalking = false;
        }
    }

    private void FixedUpdate()
    {
        
    }

    void Move()
    {
        
        if (Input.GetKey(RunKey))
        {
            speed = runSpeed;            
        }

        else
        if (Input.GetKey(SneakingKey))
        {
            speed = sneakingSpeed;
        }

        else
        {
            speed = walkingSpeed;
        }

        
        // These are per-frame displacements, not velocities: walking at 6 with full input at 60
        // fps moves 0.1 units a frame.
        moveX = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        moveZ = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        camX = Input.GetAxis("Mouse X") * sensitivity;
        // Pitch accumulates and is clamped to ±75°; yaw turns the body, pitch turns only the
        // camera.
        camY -= Input.GetAxis("Mouse Y") * sensitivity;
        camY = Mathf.Clamp(camY, -75f, 75f);


        transform.Rotate(0, camX ,0);
        m_Camera.transform.localRotation = Quaternion.Euler(camY, 0, 0);

        if ( playerManager.CanMove)
        {
            // verticalVelocity is the rise per physics step of 0.02 s, scaled here to this frame.
            Vector3 Velocity = new Vector3(moveX, verticalVelocity * Time.deltaTime / Time.fixedDeltaTime, moveZ);
            // Turns the local move into the body's facing before Move.
            Velocity = transform.rotation * Velocity;
            StepCycle(speed);
            m_CharacterController.Move(Velocity);                     
        }         
    }

    void Jump()
    {      
        if (m_CharacterController.isGrounded)
        {
            // A small downward push while grounded keeps the next Move touching ground, which
            // keeps isGrounded true.
            verticalVelocity = -GaravityFactor * Time.deltaTime;
            if (Input.GetButtonDown("Jump") && verticalVelocity <= 0) // CHECK IF ON THE GROUND
            {
                verticalVelocity = 0;
                // With jumpForce 8 and a fixed step of 0.02 the rise is 0.16 units a step; in the
                // air, gravity 0.75 removes 0.75 of it a second.
                verticalVelocity = jumpForce * Time.fixedDeltaTime;
                PlayJumpSound();
            }
        }
        else
        {
            verticalVelocity -= GaravityFactor * Time.deltaTime;
        }
        // wasGrounded holds last frame's grounded state, so this fires on the frame of touching
        // down, and also on the first grounded frame since it starts false.
        if (!wasGrounded && m_CharacterController.isGrounded)
        {
            PlayLandingSound();
        }        

        wasGrounded = m_CharacterController.isGrounded;
    }

    void PlayJumpSound()
    {
        m_AudioSource.clip = jumpSound;
        m_AudioSource.Play();
    }
    
    void PlayLandingSound()
    {
        m_AudioSource.clip = landingSound;
        m_AudioSource.Play();
    }

    void StepCycle(float speed)
    {
        if (m_CharacterController.velocity.sqrMagnitude > 0)                                                    // MVT SPEED SQRT
        {
            if (moveX != 0 || moveZ != 0)                                                                       // WHILE MVT
            {
                // Advances by actual speed plus target speed times the frame time: 6 + 6 at 1/60 s
                // gives 0.2 a frame.
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed * (isWalking ? 1f : m_RunstepLenghten))) * Time.deltaTime;      //  STEP CYCLE ++ WHILE MVT
            }
        }


        if (!(m_StepCycle > m_NextStep))
        {
            return;
        }
                
        // The next step is due one interval later; with an interval of 5 and 12 a second that is
        // about every 0.42 s.
        m_NextStep = m_StepCycle + m_StepInterval;



        PlayFootStepAudio();

    }

    void PlayFootStepAudio()
    {
        // Steps due in the air are skipped, but the cycle still moves on.
        if (!m_CharacterController.isGrounded)
        {
            return;
        }

        // Index 0 holds the clip last played and is excluded, so a step never repeats the previous
        // clip.
        int n = Random.Range(1, StepSounds.Length);                                                             // RANDOM NUMB BETWEEN 1 - Steps Nb

        m_AudioSource.clip = StepSounds[n];                                                                     // Get Audio Source
        m_AudioSource.PlayOneShot(m_AudioSource.clip);                                                          // Play OneShot Step
                                                                                                                // REVERSE CLIPS POSIITION BASED ON N
        StepSounds[n] = StepSounds[0];                                                                          // MIX UP CLIPS
        StepSounds[0] = m_AudioSource.clip;        


        




    }

    void UpdateCursor()
    {
        // Releasing Escape frees the cursor and releasing the left button locks it again; the
        // state is applied every frame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            m_cursorIsLocked = false;
        }

        else if (Input.GetMouseButtonUp(0))
        {
            m_cursorIsLocked = true;
        }

        if (m_cursorIsLocked)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        else if (!m_cursorIsLocked)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

    }

}
