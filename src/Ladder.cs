/*
 * Keeps the player's ladder flag set while the player overlaps this trigger, unless this ladder's
 * own collider is tagged BrokenLadder.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D a_object)
    {
        if (a_object.CompareTag("Player") && !collider2D.CompareTag("BrokenLadder"))
        {
            a_object.GetComponent<PlayerMove>().OnLadderSet(true);
        }
    }

    void OnTriggerStay2D(Collider2D a_object)
    {
        // Re-asserting the flag every physics step restores it if leaving a neighbouring ladder
        // cleared it while this one still overlaps.
        if (a_object.CompareTag("Player") && !collider2D.CompareTag("BrokenLadder"))
        {
            a_object.GetComponent<PlayerMove>().OnLadderSet(true);
        }
    }

    void OnTriggerExit2D(Collider2D a_object)
    {
        if (a_object.CompareTag("Player"))
        {
            a_object.GetComponent<PlayerMove>().OnLadderSet(false);
        }
    }
}
