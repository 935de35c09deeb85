/*
 * Controls the side-scrolling player each frame: the Horizontal axis moves the transform directly,
 * W or Up jumps through the rigidbody when grounded, S or Down crouches by shrinking the collider,
 * and Z triggers the first Interactable within reach. Grounding is judged by three short downward
 * rays. The position takes part in SaveGame's save and load events, which Start subscribes to and
 * OnDestroy leaves.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Vector2 playerPosition;

    public Vector2 initPosition;
    
    private float playerSpeed = 10f;

    private float playerJump = 45f;

    /// <summary>
    /// Full size of the box searched by Interaction, 2 by 2 units centred on the player.
    /// </summary>
    Vector2 interactDistance = new Vector2(2f,2f);
    
    public Animator animator;

    private float horizontalMove;

    private float verticalMove;

    [SerializeField] private LayerMask LayerMask;

    private Rigidbody2D rigbody;

    private BoxCollider2D boxcollider;

    bool tryingToStand;
    bool isCrouching;

    private bool PlayerIsGrounded()
    {
        // Three rays 1.5 units down, from one unit left, the centre and one unit right, so the
        // player stays grounded while any of them touches the masked layers, as when one edge
        // hangs over a ledge.
        RaycastHit2D horizontalRaycastHit1 = Physics2D.Raycast(
            new Vector2(transform.position.x - 1f, transform.position.y), Vector2.down, 1.5f, LayerMask);
        RaycastHit2D horizontalRaycastHit2 = Physics2D.Raycast(
            transform.position, Vector2.down, 1.5f, LayerMask);
        RaycastHit2D horizontalRaycastHit3 = Physics2D.Raycast(
            new Vector2(transform.position.x + 1f, transform.position.y), Vector2.down, 1.5f, LayerMask);

        return (horizontalRaycastHit1.collider != null || horizontalRaycastHit2.collider != null || horizontalRaycastHit3.collider != null);

    }

    // Start is called before the first frame update
    void Start()
    {

        // Load may replace initPosition with the saved position and move the player there. Start
        // applies it again once the components are fetched.
        initPosition = transform.position;


        SaveGame.SaveInitiated += Save;
        SaveGame.LoadInitiated += Load;
        // Load only moves the transform, so it can run before the components are fetched.
        Load();

        rigbody = GetComponent<Rigidbody2D>();

        boxcollider = transform.GetComponent<BoxCollider2D>();

        animator = GetComponent<Animator>();
        transform.position = initPosition;

    }

    // Update is called once per frame
    void Update()
    {
        // Save writes this copy, so a save records where the player was at the last Update, with z
        // stored as 0.
        playerPosition = transform.position;

        horizontalMove = Input.GetAxis("Horizontal");
        verticalMove = Input.GetAxisRaw("Vertical");

        if (PlayerIsGrounded())
        {
            animator.SetBool("isJumping", false);
            
        }
        else
        {
            animator.SetBool("isJumping", true); 
        }

        // Crouching starts only on the key press while grounded: speed drops to 5 and the
        // collider's height and offset shrink to the crouched values.
        if (PlayerIsGrounded() && (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)))
        {
            playerSpeed = 5f;
            boxcollider.size = new Vector2(boxcollider.size.x, 0.5737085f);
            boxcollider.offset = new Vector2(boxcollider.offset.x, -0.2f);

            animator.SetBool("isCrouching", true);

            tryingToStand = false;
            isCrouching = true;
            
            LevelSoundManager.playSound("crouch");
        }
        else if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            // Releasing the key only requests standing; the block below completes it once CanStand
            // finds room.
            tryingToStand = true;
        }

        if (tryingToStand && CanStand())
        {

            tryingToStand = false;
            isCrouching = false;
            playerSpeed = 10f;
            boxcollider.size = new Vector2(boxcollider.size.x, 0.9745812f);
            boxcollider.offset = new Vector2(boxcollider.offset.x, 0.002541959f);
            animator.SetBool("isCrouching", false);



        }

        if (PlayerIsGrounded())
        {
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // This sets the whole velocity, so horizontal velocity is zeroed on a jump;
                // sideways motion comes from moving the transform.
                rigbody.velocity = Vector2.up * playerJump;
                LevelSoundManager.playSound("jump");
            }
        }

        if (horizontalMove > 0)
        {
            // At full axis 1 this moves 10 units per second standing, 5 crouched; the sign of the
            // x scale turns the player to face the motion.
            transform.position += new Vector3(horizontalMove, 0, 0) * Time.deltaTime * playerSpeed;
            transform.localScale = new Vector2(2.6413f, 2.6413f);
        }
        else if (horizontalMove < 0)
        {
            transform.position += new Vector3(horizontalMove, 0, 0) * Time.deltaTime * playerSpeed;
            transform.localScale = new Vector2(-2.6413f, 2.6413f);
        }
        else
        {
            // With no input the horizontal velocity is cleared so physics stops sliding, while
            // falling continues.
            rigbody.velocity = new Vector2(0, rigbody.velocity.y);
        }

        animator.SetFloat("Speed", Mathf.Abs(horizontalMove));

        if(Input.GetKeyDown(KeyCode.Z)){
            Interaction();
        }      

    }
    /// <summary>
    /// Standing is blocked only when an upward ray from one unit left or right of the centre hits
    /// something within 1 unit; these rays have no length limit or layer mask.
    /// </summary>
    bool CanStand()
    {

        // Right side of the player
        RaycastHit2D rightRaycastHit = Physics2D.Raycast(new Vector3(transform.position.x + 1f, transform.position.y), Vector2.up);
        // Left side of the player
        RaycastHit2D leftRaycastHit = Physics2D.Raycast(new Vector3(transform.position.x - 1f, transform.position.y), Vector2.up);

        if (rightRaycastHit.collider != null || leftRaycastHit.collider != null)
        {
            // A ray that hit nothing has distance 0, so only a ray that hit something counts.
            if ((rightRaycastHit.collider != null && rightRaycastHit.distance <= 1.0f) || (leftRaycastHit.collider != null && leftRaycastHit.distance <= 1.0f))
            {
                return false;
            }
        }

        return true;

    }

    void Interaction(){
        // All layers are searched; only the first collider in the returned array with an
        // Interactable is used, and break stops after it.
        Collider2D[] collider2DArr = Physics2D.OverlapBoxAll(transform.position, interactDistance, 0f);

        if (collider2DArr.Length != 0)
        {
            foreach (Collider2D boxCol2D in collider2DArr)
            {
                if (boxCol2D.transform.GetComponent<Interactable>())
                {
                    boxCol2D.transform.GetComponent<Interactable>().Interact();
                    LevelSoundManager.playSound("interact");
                    break;
                }
            }
        }
    }


    // The events are static, so a destroyed player must leave them.
    void OnDestroy()
    {
        SaveGame.SaveInitiated -= Save;
        SaveGame.LoadInitiated -= Load;
    }

    private void Save(){
        SaveGame.Save<Vector3>(playerPosition, "playerPosition");
    }

    private void Load(){
        // Without a saved position the player stays where it was placed.
        if(SaveGame.doesSaveExist("playerPosition"))
        {
            initPosition = SaveGame.Load<Vector3>("playerPosition");
            transform.position = initPosition;
        }
    }
}
