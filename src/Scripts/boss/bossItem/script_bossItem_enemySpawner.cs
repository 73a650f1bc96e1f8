using UnityEngine;

public class script_bossItem_enemySpawner : MonoBehaviour
{
    [SerializeField] GameObject[] enemyTypes;
    [SerializeField] int[] minCount;
    [SerializeField] int[] maxCount;
    [SerializeField] int maxEnemyCount;

    /// <summary>
    /// Runs once. It does nothing when more than maxEnemyCount tagged enemies exist, and the object
    /// removes itself in Start either way.
    /// </summary>
    void Awake()
    {
        //check there aren't enough enemies on the map
        if (GameObject.FindGameObjectsWithTag("Enemy").Length > maxEnemyCount) {
            return;
        }

        //spawn enemies in the area (using their own algorithms)
        for ( int i = 0 ; i < enemyTypes.Length ; i++ ) {
            // Integer Random.Range excludes its max, so the +1 makes maxCount inclusive, e.g. 2 to
            // 4 gives 2, 3 or 4. minCount and maxCount must be at least as long as enemyTypes.
            int enemySpawn = Random.Range(minCount[i],maxCount[i] + 1); 
            FindObjectOfType<script_spawnAI>().externalSpawnEnemy(enemyTypes[i], enemySpawn);

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject);       
    }

}
