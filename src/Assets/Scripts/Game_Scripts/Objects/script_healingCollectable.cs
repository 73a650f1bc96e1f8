using UnityEngine;

public class script_healingCollectable : MonoBehaviour
{
    public float amountHealed;

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("Player Rigidbody"))
        {
            int playerID = other.gameObject.GetComponentInParent<script_playerController>().playerID;
            Globals newGlobal = GameObject.Find("Globals").GetComponent<Globals>();
            newGlobal.playerInfo[playerID].health += amountHealed;
            newGlobal.playerInfo[playerID].health = Mathf.Clamp(newGlobal.playerInfo[playerID].health, 0, State.StartingHealth);

            Destroy(this.gameObject);
        }
    }
}
