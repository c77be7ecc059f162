/*
 * Trigger that checks for a Player-tagged collider but does nothing when one enters.
 */
using UnityEngine;

public class OutHole : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.collider.tag == "Player")
        {
        }



    }


}
