/*
 * Fires the player's bullet from firePoint when G is pressed, then ignores G for cooldown seconds
 * because canShoot stays false while the coroutine waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform firePoint;
    public bool canShoot = true;
    public float cooldown = 1f;
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.G) && canShoot == true)
        {
            StartCoroutine(Shoot());
        }
    }
    private IEnumerator Shoot()
    {
        Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        canShoot = false;

        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
}
