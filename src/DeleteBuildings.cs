/*
 * Destroys its own object when a trigger collider tagged "deleteBuildings" enters it.
 */
using UnityEngine;

public class DeleteBuildings : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "deleteBuildings")
        {
            Destroy(this.gameObject);
        }
    }
}
