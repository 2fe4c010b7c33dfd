/*
 * Moves a character with a CharacterController and drives its Animator through two integer
 * parameters: "battle", set with keys 1 and 2, and "moving", which selects walk, run, back or
 * one-shot clips. Each Update first sets the animation and a speed multiplier from the keys, then
 * rebuilds the move vector from the Vertical axis and turns with Horizontal while grounded, and
 * finally applies gravity and moves.
 */
using UnityEngine;

public class THC3_ctrl : MonoBehaviour
{
    Animator anim;
    CharacterController controller;
    int battle_state;

    float w_sp;
    /// <summary>
    /// Saves the inspector runSpeed at Start, because Update overwrites runSpeed with 1, 0.5 or
    /// half this value.
    /// </summary>
    float r_sp;

    public float speed = 6f;
    public float runSpeed = 3f;
    public float turnSpeed = 60f;
    public float gravity = 20f;
    private Vector3 moveDirection = Vector3.zero;


    void Start()
    {
        anim = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();

        w_sp = speed;
        r_sp = runSpeed;
    }

    void Update()
    {
        if (Input.GetKey("1"))
        {
            anim.SetInteger("battle", 0);
            battle_state = 0;
        }
        if (Input.GetKey("2"))
        {
            anim.SetInteger("battle", 1);
            battle_state = 1;
        }

        if (Input.GetKey("up"))
        {
            //walk
            if (battle_state == 0)
            {
                anim.SetInteger("moving", 1);
                // A walk multiplier of 1 with speed 6 and full Vertical input gives 6 units/s; a
                // run with runSpeed 3 gives 18.
                runSpeed = 1f;
            }
            //run
            if (battle_state == 1)
            {
                anim.SetInteger("moving", 2);
                runSpeed = r_sp;

            }
        }
        else if (Input.GetKey("down"))
        {
            //walkback
            if (battle_state == 0)
            {
                anim.SetInteger("moving", 20);
                runSpeed = 0.5f;

            }
            //runback
            if (battle_state == 1)
            {
                anim.SetInteger("moving", 21);
                runSpeed = r_sp / 2f;
            }
        }
        else
        {
            anim.SetInteger("moving", 0);
        }


        // These checks come after the movement branch, so a click overrides the "moving" value set
        // there in the same frame.
        if (Input.GetMouseButtonDown(0))
        {
            anim.SetInteger("moving", 4);
        }
        if (Input.GetMouseButtonDown(1))
        {
            anim.SetInteger("moving", 5);

        }
        if (Input.GetMouseButtonDown(2))
        {
            anim.SetInteger("moving", 6);
        }

        if (Input.GetKeyDown("i"))
        {
            anim.SetInteger("moving", 98);
        }

        if (Input.GetKeyDown("o"))
        {
            anim.SetInteger("moving", 99);
        }

        if (Input.GetKeyDown("u"))
        {
            // The integer Range excludes its maximum, so pick is 0 or 1 and each of clips 10 and
            // 11 is chosen about half the time.
            int pick = UnityEngine.Random.Range(0, 2);
            if (pick == 0)
            {
                anim.SetInteger("moving", 10);
            }
            else
            {
                anim.SetInteger("moving", 11);
            }
        }
        if (Input.GetKeyDown("x"))
        {
            anim.SetInteger("moving", 8);
        }

        // Only grounded frames rebuild moveDirection, resetting y to 0. In the air, horizontal
        // motion carries over and y keeps falling by gravity each frame. runSpeed keeps its last
        // value after the keys are released.
        if (controller.isGrounded)
        {
            moveDirection = transform.forward * Input.GetAxis("Vertical") * speed * runSpeed;
            float turn = Input.GetAxis("Horizontal");
            transform.Rotate(0, turn * turnSpeed * Time.deltaTime, 0);
        }

        // Apply gravity
        moveDirection.y -= gravity * Time.deltaTime;

        // Move the controller
        controller.Move(moveDirection * Time.deltaTime);
    }
}
