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
        bool isWalking = anim.GetBool(Andar);
        bool isCrouching = anim.GetBool(Crouch);


        bool forwardPressed = Input.GetKey("w");
        bool backwardPressed = Input.GetKey("a");
        bool leftPressed = Input.GetKey("s");
        bool rightPressed = Input.GetKey("d");

        bool foward = Input.GetKey(KeyCode.LeftArrow);
        bool backward = Input.GetKey(KeyCode.RightArrow);
        bool left = Input.GetKey(KeyCode.DownArrow);
        bool right = Input.GetKey(KeyCode.UpArrow);

        bool ctrlPressed = Input.GetKey(KeyCode.LeftControl);

        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        if (!(isWalking) && (forwardPressed || backwardPressed || leftPressed || rightPressed || foward || backward || left || right))
        {
            anim.SetBool(Andar, true);
        }
        if (isWalking && !forwardPressed && !backwardPressed && !leftPressed && !rightPressed && !foward && !backward && !left && !right)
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
