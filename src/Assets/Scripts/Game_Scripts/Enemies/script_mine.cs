/*
 * A mine that explodes when a collider tagged Enemy enters its trigger; Explode is public, so it
 * can also be set off directly.
 */
using UnityEngine;

public class script_mine : MonoBehaviour
{
    public float damage;

    [SerializeField]
    private GameObject explosionObject;

    private void OnTriggerEnter(Collider other) 
    {
        if(other.CompareTag("Enemy"))
        {
            Explode();
        }
    }

    public void Explode()
    {
        // The explosion prefab copies the mine's position and rotation and must carry a
        // script_explosion component to receive the damage.
        GameObject newExplosion = Instantiate(explosionObject, this.transform.position, this.transform.rotation);

        //Set its variables
        newExplosion.GetComponent<script_explosion>().damage = damage;

        //Destroy this object
        Destroy(this.gameObject);
    }
}
