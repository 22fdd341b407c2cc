/*
 * Moves a CharacterController from horizontal and vertical input at speed, halved while crouching
 * on the ground. Jumps and gravity go through a separate vertical velocity. Crouching lowers the
 * Camera transform by one 0.5 step, and standing snaps it back to the world height recorded in
 * Start.
 */
using UnityEngine;

public class PlayerMovimento : MonoBehaviour
{
    public CharacterController controller; //based no objeto do personagem
    public Transform groundCheck;
    public LayerMask groundMask;
    public Transform Camera;

    public float speed = 6f;
    public float gravity = -9.81f;
    public float jumpHeight = 3f;
    public float groundDistance = 0.4f;
    private Vector3 velocity; 
    bool isGrounded;
    bool isCrouch;

    float originalHeight;

    private void Start()
    {
        originalHeight = Camera.position.y;
    }

    void Update()
    {
        isCrouch = Input.GetKey(KeyCode.LeftControl);
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);


        if (isGrounded && velocity.y < 0) 
        {
            // A small negative value instead of 0 keeps pushing the controller onto the ground
            // rather than letting fall speed build up.
            velocity.y = -2f;
        }

        float x = Input.GetAxisRaw("Horizontal"); //so aceita valores -1, 0 ou 1 com o raw 
        float z = Input.GetAxisRaw("Vertical");

        // Raw axes give -1, 0 or 1, so a diagonal vector has length √2 and moves about 8.5 units
        // per second at speed 6.
        Vector3 move = transform.right * x + transform.forward * z;

        if (isCrouch && isGrounded)
        {
            controller.Move(move * (speed/2) * Time.deltaTime);

            Crouch();
        }
        else
        {
            controller.Move(move * speed * Time.deltaTime); 

            GoUp();
        }

        if (Input.GetButtonDown("Jump") && isGrounded && !isCrouch)
        {
            // From v² = 2gh: with jumpHeight 3 and gravity -9.81, v = √58.86 ≈ 7.67 upward.
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
        }

        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }

    private void Crouch()
    {
        if (Camera.position.y >= originalHeight)
        {
            Camera.position -= new Vector3(0,0.5f,0);
        }
    }
    private void GoUp()
    {
        if (Camera.position.y < originalHeight)
        {
            Camera.position = new Vector3(Camera.position.x, originalHeight, Camera.position.z);
        }
    }
}

//colocar esta script num characterController
//importat o ground mask e ground check para baixo os pes do player
