/*
 * Whenever an object tagged "car" collides with this object, this creates one of three car
 * prefabs.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public GameObject blueCar;
    public GameObject redCar;
    public GameObject greenCar;
    private void OnCollisionEnter(Collision col)
    {
      
        if (col.gameObject.tag=="car")
        {
            // The integer range gives 1, 2 or 3 with equal chance; the else branch handles 3.
            int random = Random.Range(1, 4);
            if (random == 1)
            {
                Instantiate(blueCar);
            }else if(random == 2)
            {
                Instantiate(redCar);
            }else
            {
                Instantiate(greenCar);
            }
        }       
    }
}
