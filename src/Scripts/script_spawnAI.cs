/*
 * Spawns copies of a given enemy scattered around this object; BossKilledAnimationEnd clears the
 * boss reference and turns on the global intermission.
 */
using UnityEngine;

public class script_spawnAI : MonoBehaviour
{
    [SerializeField] private float spawnRange = 5f;

    [HideInInspector] public GameObject bossObject;

    public void externalSpawnEnemy(GameObject enemy, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // With spawnRange 5, enemies land in a 10 by 10 square around this object.
            Vector3 offset = new Vector3(Random.Range(-spawnRange, spawnRange), 0, Random.Range(-spawnRange, spawnRange));
            Instantiate(enemy, transform.position + offset, Quaternion.identity);
        }
    }

    public void BossKilledAnimationEnd()
    {
        bossObject = null;
        State.Global.intermission = true;
    }
}
