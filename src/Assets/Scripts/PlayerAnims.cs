/*
 * Sets the animator's walking and crouch bools from keyboard state each frame. Walking is on while
 * any WASD or arrow key is held. Crouch starts only while LeftControl is held and the ground
 * sphere overlaps groundMask, but it ends on release whether or not the player is grounded.
 */
using UnityEngine;

public class PlayerAnims : MonoBehaviour
{
    Animator anim;
    int Andar;
    int Crouch;
    bool isGrounded;
    public float groundDistance = 0.4f;
    public Transform groundCheck;
    public LayerMask groundMask;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        Andar = Animator.StringToHash("Caminhar");
        Crouch = Animator.StringToHash("Crouch");
    }

    // Update is called once per frame
    void Update()
    {
        // Reading the current bools first means each SetBool runs only when the state changes, not
        // every frame.
        bool isWalking = anim.GetBool(Andar);
        bool isCrouching = anim.GetBool(Crouch);


        bool forwardPressed = Input.GetKey("w");
        bool leftPressed = Input.GetKey("a");
        bool backwardPressed = Input.GetKey("s");
        bool rightPressed = Input.GetKey("d");

        bool left = Input.GetKey(KeyCode.LeftArrow);
        bool right = Input.GetKey(KeyCode.RightArrow);
        bool backward = Input.GetKey(KeyCode.DownArrow);
        bool forward = Input.GetKey(KeyCode.UpArrow);

        bool ctrlPressed = Input.GetKey(KeyCode.LeftControl);

        // A sphere of radius groundDistance centred on groundCheck; any collider on groundMask
        // inside it counts as ground.
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        if (!(isWalking) && (forwardPressed || leftPressed || backwardPressed || rightPressed || left || right || backward || forward))
        {
            anim.SetBool(Andar, true);
        }
        if (isWalking && !forwardPressed && !leftPressed && !backwardPressed && !rightPressed && !left && !right && !backward && !forward)
        {
            anim.SetBool(Andar, false);
        }

        if (!isCrouching && ctrlPressed && isGrounded)
        {
            anim.SetBool(Crouch, true);
        }
        if (isCrouching && !ctrlPressed)
        {
            anim.SetBool(Crouch, false);
        }

    }
}
