/*
 * Places a car at a random x between the objects tagged "min" and "max" and in one of three lanes.
 * It then drives the car along +x at a fixed speed and destroys it when it hits an object tagged
 * "deleteCar".
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    private Rigidbody rg;
    private float PosX;
    private float PosZ;
    private GameObject minRespawn;
    private GameObject maxRespawn;
    private Vector3 pos;
    public GameObject car;


    void Start()
    {
        rg = GetComponent<Rigidbody>();
        minRespawn = GameObject.FindGameObjectWithTag("min");
        maxRespawn = GameObject.FindGameObjectWithTag("max");
        PosX = Random.Range(minRespawn.transform.position.x, maxRespawn.transform.position.x);
        // The integer overload returns 1, 2 or 3, because the upper bound is excluded. These map
        // to the player's lane z values: 1 to 0, 2 to 1.6 and 3 to -1.6.
        PosZ = Random.Range(1, 4);
        if (PosZ == 1)
        {
            PosZ = 0;
        }else if(PosZ == 2)
        {
            PosZ = 1.6f;
        }else if (PosZ == 3)
        {
            PosZ = -1.6f;
        }
        pos = new Vector3(PosX, 0,PosZ);
        rg.position = pos;
    }

    void FixedUpdate()
    {
        // Velocity is overwritten every physics step, so contacts can't change the speed of 6
        // along x or add y/z motion.
        rg.velocity = new Vector3(6,0,0);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "deleteCar")
        {
            Destroy(this.gameObject);
        }
    }
}
