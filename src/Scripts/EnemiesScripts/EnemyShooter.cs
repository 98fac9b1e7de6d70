/*
 * Spawns an enemy bullet at firePoint when F is pressed, then ignores F for cooldown seconds
 * because canShoot stays false while the coroutine waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShooter : MonoBehaviour
{
    public GameObject enemyBulletPrefab;
    public Transform firePoint;
    public bool canShoot = true;
    public float cooldown = 2f;
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.F) && canShoot == true)
        {
            StartCoroutine(Shoot());
        }
    }
    private IEnumerator Shoot()
    {
       
        Instantiate(enemyBulletPrefab, firePoint.position, firePoint.rotation);
        // Cleared right after spawning, so presses during the wait start nothing.
        canShoot = false;

        yield return new WaitForSeconds(cooldown);  
        canShoot = true;
    }
}
