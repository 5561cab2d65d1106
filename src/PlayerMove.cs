/*
 * Moves the player between lanes at z -1.6, 0 and 1.6 with A/D or the arrow keys, and pushes it
 * toward -x while LetCamera is true. A car collision clears LetCamera, which freezes lane changes
 * and the push and stops the run animation. Menager and CameraMove read this flag to end the round
 * and stop following.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMove : MonoBehaviour
{
    private Rigidbody rg;
    private Animator anim;
    private int position; //-1 left; 1 Right; 0 center
    public bool LetCamera;
    private Menager men;
    public GameObject menager;
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        LetCamera = true;
        anim = GetComponent<Animator>();
        rg = GetComponent<Rigidbody>();
        position = 0;
        men = menager.GetComponent<Menager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The moved flag limits each frame to one lane step. For example, from the centre with A
        // and D both pressed, A moves the player to -1.6, and the -1 block is then skipped instead
        // of D pulling the player back to 0.
        bool moved = false;
        if (LetCamera)
        {
            rg.AddForce(-0.4f, 0,0);
        }

        if (position == 0)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (LetCamera)
                {
                    rg.MovePosition(new Vector3(rg.position.x, 0, -1.6f));
                    position = -1;
                    moved = true;
                }
            }
        }
        if(position == 0)
        {
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (LetCamera)
                {
                    rg.MovePosition(new Vector3(rg.position.x, 0, 1.6f));
                    position = 1;
                    moved = true;
                }
            }
        }
        if (!moved && position == -1)
        {
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (LetCamera)
                {
                    rg.MovePosition(new Vector3(rg.position.x, 0, 0));
                    position = 0;
                    moved = true;
                }
            }
        }
        if (!moved && position == 1)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (LetCamera)
                {
                    rg.MovePosition(new Vector3(rg.position.x, 0, 0));
                    position = 0;
                }
            }
        }
        // The run animation follows LetCamera on every frame, so it stops once a car is hit.
        anim.SetBool("IsRun", LetCamera);
       
    }

    private void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "car")
        {
            rg.AddForce(0,0,0);
            // Nothing here sets LetCamera back to true, so the player stays stopped until a scene
            // reload.
            LetCamera = false;
            anim.SetBool("IsRun", false);
        }
    }
}
