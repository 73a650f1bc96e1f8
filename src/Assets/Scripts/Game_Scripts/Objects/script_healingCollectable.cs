/*
 * A pickup that heals the player who touches it, then removes itself.
 */
using UnityEngine;

public class script_healingCollectable : MonoBehaviour
{
    public float amountHealed;

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("Player Rigidbody"))
        {
            // The player is found through the controller on a parent of the touching collider, and
            // its playerID indexes the shared Globals.playerInfo array.
            int playerID = other.gameObject.GetComponentInParent<script_playerController>().playerID;
            Globals global = GameObject.Find("Globals").GetComponent<Globals>();
            global.playerInfo[playerID].health += amountHealed;
            // Health is capped at State.StartingHealth. For example, 80 health plus a 30 heal
            // gives 110, which is clamped to 100 when StartingHealth is 100.
            global.playerInfo[playerID].health = Mathf.Clamp(global.playerInfo[playerID].health, 0, State.StartingHealth);

            Destroy(this.gameObject);
        }
    }
}
