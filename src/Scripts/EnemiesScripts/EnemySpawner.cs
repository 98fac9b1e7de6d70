/*
 * Spawns a copy of the enemy prefab every spawnCooldown seconds, without end, at a randomly chosen
 * spawn point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy;
    public Transform[] spawnPoint;
    public float spawnCooldown = 3f;
    void Start()
    {
        StartCoroutine(Spawner());
    }
    private IEnumerator Spawner()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnCooldown);
            // The integer Range excludes its maximum, so with three points the index is 0, 1 or 2.
            int randomIndex = Random.Range(0, spawnPoint.Length);
            Instantiate(enemy, spawnPoint[randomIndex].position, Quaternion.identity);
        }
    }
}
