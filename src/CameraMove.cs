using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    private Vector3 pos;
    private Menager men;
    public GameObject menager;
    private PlayerMove pm;

    // Start is called before the first frame update
    void Start()
    {
        men = menager.GetComponent<Menager>();
        pos = transform.position;
        pm = player.GetComponent<PlayerMove>();
 
    }

    // Update is called once per frame
    void Update()
    {
       // Follows only after the countdown ends and until the runner crashes, so the camera stays
       // put before GO and after a collision.
       if (pm.LetCamera && men.cameraLeT)
        {
            // Only x tracks the runner, kept two units ahead; y and z keep their scene start
            // values.
            pos.x = player.transform.position.x + 2;
            transform.position = pos;
        }
        
    }
}
