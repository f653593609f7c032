/*
 * Runs a 2D platformer character: FixedUpdate turns horizontal input into smoothed velocity, while
 * Update probes ground and walls with overlap circles, sets gravity scale for wall sliding,
 * handles ground, held and wall jumps, and picks an integer animation state. The two share
 * rawDirection, aceleracion, directionWall and timeIniJump, so a wall jump in Update locks out
 * input in FixedUpdate for 0.4 s. Triggers start a teleport to a TeleportPos target, which also
 * becomes the respawn point, or a death that restartPlayer undoes 2 s later. A finishing teleport
 * stops the camera follow and then loads the creditos scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GorditoController : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D body2D;

    public int lives = 3 ;
    public float moveForce;
    public float jumpForce;
    private float rawDirection;
    public bool isGrounded;
    public Transform groundCheck1;
    public Transform groundCheck2;
    public Transform wallCheck;
    public Transform wallCheck2;
    public float groundRadius = 0.5f;
    public float wallRadius = 0.5f;
    public LayerMask whatIsGround;
    private bool isAttacking;
    public bool isTouchingWall;
    public bool isJumping;
    public float pressJump;
    public float jumpTime;
    public float jumpTimeCounter;
    /// <summary>
    /// Base gravity scale; wall sliding uses a fifth of it, e.g. 2.35 / 5 = 0.47.
    /// </summary>
    public float gravity = 2.35f;
    public bool direction = true;
    /// <summary>
    /// Side of the wall being held: "right", "left" or empty; FixedUpdate zeroes any acceleration
    /// that pushes into that side.
    /// </summary>
    public string directionWall;
    /// <summary>
    /// Time until which FixedUpdate ignores input after a wall jump, set to Time.time + 0.4.
    /// </summary>
    private float timeIniJump;
    /// <summary>
    /// Smoothed horizontal input; it stays within -1..1 because it only lerps toward raw axis
    /// values or is set to 1, -1 or 0.
    /// </summary>
    private float aceleracion;
    /// <summary>
    /// True once the first-contact velocity reset has run for the current wall contact, so that
    /// reset happens once per contact and not every frame.
    /// </summary>
    private bool firstEnterWall;
    public int aniState;
    private bool dead;
    /// <summary>
    /// Respawn point: the start position, replaced by each teleport target reached.
    /// </summary>
    private Vector3 posIni;
    public ParticleSystem particle_;

    private Vector3 teleportPos;
    private bool teleporting;
    private Renderer playerRender;
    public GameObject teleportParticle;
    public GameObject bloodParticle;


    // Start is called before the first frame update
    void Start()
    {
        playerRender = GetComponent<Renderer>();
        anim = GetComponent<Animator>();
        body2D = GetComponent<Rigidbody2D>();
        posIni = transform.position;
        teleportParticle.SetActive(false);
        bloodParticle.SetActive(false);
    }


    private void FixedUpdate()
    {

        // Outside the wall-jump lockout the keys drive movement; inside it, the 1 or -1 set by the
        // wall jump keeps pushing away from the wall.
        if (timeIniJump < Time.time)
        {
            if (!dead)
            {
                rawDirection = Input.GetAxisRaw("Horizontal");
            }
            // Moves 20% of the way to the input each physics step: from 0 with input 1 it goes
            // 0.2, 0.36, 0.488 and so on.
            aceleracion = Mathf.Lerp(aceleracion, rawDirection, 0.2f);
            if (directionWall=="right" && aceleracion > 0)
            {
                aceleracion = 0;
            }
            if (directionWall == "left" && aceleracion < 0)
            {
                aceleracion = 0;
            }

            body2D.velocity = new Vector2(aceleracion * moveForce, body2D.velocity.y);
        }
        else
        {
            // rawDirection copies the locked value so facing and the wall probes in Update follow
            // the jump direction rather than the keys.
            rawDirection = aceleracion;
            body2D.velocity = new Vector2(rawDirection * moveForce, body2D.velocity.y);
        }


        //para controlar la direccion 
        if (rawDirection > 0)
        {
            // Zero input leaves the facing unchanged.
            direction = true;
        }
        else if (rawDirection < 0)
        {
            direction = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
         //VERIFICA SI ESTA SOBRE EL PISO O NO
        isGrounded = Physics2D.OverlapCircle(groundCheck1.position, groundRadius, whatIsGround) || Physics2D.OverlapCircle(groundCheck2.position, groundRadius, whatIsGround);

        //VERIFICA SI ESTA TOCANDO ALGUN MURO O CORNISA
        if (isGrounded == false)
        {
            // The wall probe runs only while airborne, and only on the side picked by the sign of
            // the current input; with no input nothing counts as a wall.
            bool touchWall = false;
            if (rawDirection > 0)
            {
                //detecta los muros del lado izquierdo
                touchWall = Physics2D.OverlapCircle(wallCheck.position, wallRadius, whatIsGround) ;
            }
            else if (rawDirection < 0)
            {
                //detecta los muros del lado derecho
                touchWall = Physics2D.OverlapCircle(wallCheck2.position, wallRadius, whatIsGround);
            }


            //Esto lo hago porque osea tengo que verificar si el circulo detecta o esta en colision por primera
            //ves con el muro .... si reviso el codigo ya no dejaria de moverse el personaje
            if (touchWall)
            {
                // Reset so that touchWall ends true only when one of the branches below assigns a
                // side.
                touchWall = false;   
               
                //Esta funcion la utilizo para saber a que lado derecho o izquierdo de colision con el muro
                Vector3 wallCheckPosition=this.wallCheck.position;
                // When wallCheck lies to the right of the player, holding right sets gravity scale
                // 0.3; every other combination here uses gravity / 5, and the sliding block
                // further down can replace either value in the same frame.
                if (wallCheckPosition.x>this.transform.position.x)
                {
                    Debug.Log("1 " + touchWall);
                    //controlo el muro que esta del lado izquierdo al bajar rapido
                    if (rawDirection > 0)
                    {
                        directionWall = "right";
                        touchWall = true;
                        body2D.gravityScale = 0.3f;
                    }

                    if (rawDirection < 0)
                    {
                        directionWall = "left";
                        touchWall = true;
                        body2D.gravityScale = gravity / 5;
                    }
                }
                else
                {
                    Debug.Log("2 " + touchWall);
                    //ME detecta los muros del lado derecho al bajar lento
                    if (rawDirection>0)
                    {
                        directionWall = "right";
                        touchWall = true;
                        body2D.gravityScale = gravity / 5;
                    }

                    if (rawDirection < 0)
                    {
                        directionWall = "left";
                        touchWall = true;
                        body2D.gravityScale = gravity / 5;
                    }

                }
               
                
            }
            else
            {
                // Losing contact resets the once-per-contact flag, restores full gravity and frees
                // both movement directions.
                firstEnterWall=false;
                body2D.gravityScale = gravity;
                directionWall = string.Empty;
            }

            // Zeroing velocity on first contact makes the character stop and cling; firstEnterWall
            // keeps this from repeating every frame, which would hold it frozen on the wall.
            if (touchWall && !firstEnterWall)
            {
                body2D.velocity = Vector2.zero;
                firstEnterWall = true;
            }

            isTouchingWall = touchWall;
        }
        else
        {
            // While dead, gravity stays at zero, so landing does not restore it.
            if (!dead)
            {
                body2D.gravityScale = gravity;
            }
            isTouchingWall = false;
            firstEnterWall = false;
        }



        if (!isTouchingWall)
        {
            anim.SetBool("isSlidding", false);
            anim.SetBool("isSliddingL", false); 
        }

        //Animacion
        if (Input.GetKey(KeyCode.D) && isGrounded)
        {
            anim.SetBool("isRunningRight", true);
        }
        else
        {
            anim.SetBool("isRunningRight", false);
            anim.SetBool("isGrounded", true);
        }


        //----------
        if (Input.GetKey(KeyCode.A) && isGrounded)
        {
            anim.SetBool("isRunningLeft", true);
        }
        else
        {
            anim.SetBool("isGrounded", true);
            anim.SetBool("isRunningLeft", false);
        }

        // ANIMACION SALTO ----------
        if ((Input.GetKey(KeyCode.Space)) && Input.GetKey(KeyCode.D) || 
            (Input.GetKey(KeyCode.D) && !isGrounded &&!isTouchingWall ))
        {
            // The condition reads as (Space and D) or (D while airborne and off the wall), since
            // && binds tighter than ||.
            anim.SetBool("isJumpingRight", true);
        }
        else
        {
            anim.SetBool("isJumpingRight", false);
        }

        //--------------------
        if ((Input.GetKey(KeyCode.Space)) && Input.GetKey(KeyCode.A) || (Input.GetKey(KeyCode.A) && !isGrounded && !isTouchingWall))
        {
            anim.SetBool("isJumpingLeft", true);
        }
        else
        {
            anim.SetBool("isJumpingLeft", false);
        }

        // While clinging, holding toward the wall slides at gravity / 5 and anything else falls at
        // full gravity; because this runs after the probe, with the default 2.35 it can turn the
        // probe's 0.3 into 0.47.
        if (isTouchingWall && !isGrounded)
        {
            //-------------------------DESLIZAR AL PRECIONAR LA  D
            if (directionWall == "right" )
            {
                //cuando toca la pared con la D
               
                if (Input.GetAxisRaw("Horizontal") > 0)
                {
                    anim.SetBool("isSlidding", true);
                    body2D.gravityScale = gravity / 5;
                }
                else
                {
                    anim.SetBool("isSlidding", false);
                    body2D.gravityScale = gravity;
                }
            }

            //controla la animacion cuando caemos pegado a la pared de la izquierda y nos pegamos a la pared
            if (directionWall=="left")
            {
                if (Input.GetAxisRaw("Horizontal") < 0)
                {
                    anim.SetBool("isSliddingL", true);
                    body2D.gravityScale = gravity / 5;
                }
                else
                {
                    anim.SetBool("isSliddingL", false);
                    body2D.gravityScale = gravity;
                }
            }



            //detecta el salto contra los muros
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // A wall jump launches away from the wall with four times jumpForce sideways and
                // points aceleracion the same way.
                isJumping = true;
                jumpTimeCounter = jumpTime;

                if (directionWall=="left")
                {
                    body2D.velocity = new Vector2(jumpForce * 4, jumpForce);
                    aceleracion = 1;
                }

                if (directionWall=="right")
                {
                    body2D.velocity = new Vector2(-jumpForce * 4, jumpForce);
                    aceleracion =-1;
                }

                // For the next 0.4 s FixedUpdate writes the x speed as aceleracion * moveForce
                // instead of reading the keys, so it replaces the sideways launch speed at the
                // next physics step.
                timeIniJump = Time.time + 0.4f;
            }

        }
        //contador para salto extra ------------
        if (Input.GetKey(KeyCode.Space)&& isTouchingWall)
        {
            pressJump += jumpTime * Time.deltaTime;
            isJumping = true;
        }


        //salto ----------
        if (isGrounded && Input.GetKeyDown(KeyCode.Space))
        {
            // A ground jump sets velocity straight up, which clears the x speed until the next
            // FixedUpdate writes it again.
            isJumping = true;
            jumpTimeCounter = jumpTime;
            body2D.velocity = Vector2.up * jumpForce;
        }

 
        // Holding Space keeps the upward speed at jumpForce for up to jumpTime seconds; e.g.
        // jumpTime 0.25 gives a quarter second of steady rise before isJumping turns off, and
        // releasing Space ends it sooner.
        if (Input.GetKey(KeyCode.Space) && isJumping && !isTouchingWall )
        {
            if (jumpTimeCounter > 0)
            {
                body2D.velocity = Vector2.up * jumpForce;
                jumpTimeCounter -= Time.deltaTime;
            }
            else
            {
                isJumping = false;
            }
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            isJumping = false;
        }



        //controlador de animaciones ---------------
        //controla los iddle 
        if (direction == true)
        {
            // Right-facing states are 0 idle, 1 run, 2 airborne, 3 falling and 4 on a wall;
            // left-facing ones are the same plus 5, and 10 is death.
            aniState = 0;

        }
        else
        {
            aniState = 5;
        }

        //controla si esta muerto
        if (dead)
        {
            // Dead holds the body still every frame and zeroes rawDirection, so FixedUpdate's
            // smoothing decays aceleracion toward zero.
            aniState = 10;
            body2D.velocity = Vector2.zero;
            body2D.gravityScale = 0;
            rawDirection = 0;
        }
        else//si no morimos 
        {
            //controla las animaciones enel suelo
            if (isGrounded)
            {
                // The 0.1 margin keeps tiny drift from showing the run state.
                if (body2D.velocity.x > 0.1f)
                {
                    aniState = 1;

                }
                if (body2D.velocity.x < -0.1f)
                {
                    aniState = 6;
                }
            }
            else//controla el salte y la caida
            {
                //si toca el muro 
                if (isTouchingWall)
                {
                    if (direction)
                    {
                        aniState = 4;

                    }
                    else
                    {
                        aniState = 9; // cael animacion cuando cae al caer el personaje pegado en la pared
                      
                    }
                    }
                else//si no toca el muro 
                {

                //controla la animacion de caida
                    if (direction)
                    {
                    
                        aniState = 2;

                    }
                    else
                    {
                        aniState = 7;

                    }


                if (body2D.velocity.y < 0)
                {
                    aniState = 3;
                    if (direction)
                    {
                        aniState = 3;
                    }
                    else
                    {
                        aniState = 8;
                    }
                }
                    }
              
            }
        }

        anim.SetInteger("State", aniState);


        if (teleporting)
        {
            // Moves at 20 units per second toward the target, so 10 units takes half a second;
            // within 0.3 units the body is simulated and visible again.
            transform.position = Vector3.MoveTowards(transform.position, teleportPos, 20*Time.deltaTime);
            if (Vector3.Distance(transform.position, teleportPos) < 0.3f)
            {
                body2D.isKinematic = false;
                body2D.simulated = true;
                playerRender.enabled = true;
                teleporting = false;
                teleportParticle.SetActive(false);
            }
        }

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        print("colision " + col.gameObject.tag);
        if (col.gameObject.tag == "exit")
        {
            particle_.Play();
            // The trigger object must carry a TeleportPos component with its target assigned.
            teleportPos = col.gameObject.GetComponent<TeleportPos>().teleportPos.position;
            // Later deaths respawn at this target.
            posIni = teleportPos;
            body2D.isKinematic = true;
            // With simulation off, the scripted move in Update is the only thing moving the body.
            body2D.simulated = false;
            teleporting = true;
            playerRender.enabled = false;
            teleportParticle.SetActive(true);
            // Destroying the trigger makes each exit fire once.
            Destroy(col.gameObject);


        }

        if (col.gameObject.tag == "exitFinish")
        {
            particle_.Play();
            teleportPos = col.gameObject.GetComponent<TeleportPos>().teleportPos.position;
            posIni = teleportPos;
            body2D.isKinematic = true;
            body2D.simulated = false;
            teleporting = true;
            playerRender.enabled = false;
            teleportParticle.SetActive(true);
            Destroy(col.gameObject);
            // The camera stops following 3 s later and StopFollowCamera loads the next scene 2 s
            // after that, 5 s in all.
            Invoke("StopFollowCamera", 3);
        }

        if (col.gameObject.tag=="damage" && !dead)
        {
            // A contact while alive schedules the restart 2 s later; more contacts while dead
            // are ignored.
            dead = true;
            this.body2D.gravityScale = 0f;
            bloodParticle.SetActive(true);
            Invoke("restartPlayer", 2);
        }
    }

    void StopFollowCamera()
    {
        // Requires a CameraFollow component on the main camera.
        Camera.main.GetComponent<CameraFollow>().followPlayer = false;
        Invoke("ReturnMenu", 2);
    }

    void ReturnMenu()
    {
        SceneManager.LoadScene("creditos");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
    }

    //cuando salimos de colision con un muro escalable
    private void OnCollisionExit2D(Collision2D other)
    {
        // Leaving a collider tagged climableWall clears the wall state and restores gravity; the
        // next airborne probe in Update can set them again.
        if (other.gameObject.tag == "climableWall")
        {
            this.isTouchingWall = false;
            body2D.gravityScale = gravity;
            this.directionWall = string.Empty;
        }
    }

    void restartPlayer()
    {
        bloodParticle.SetActive(false);
        this.direction = true;
        // Respawns at posIni, the start or the last teleport target; clearing dead afterwards lets
        // FixedUpdate read input again and Update return to normal states.
        this.transform.position = posIni;
        this.body2D.gravityScale = gravity;
        this.dead = false;
    }
}
