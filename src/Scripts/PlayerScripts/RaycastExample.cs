/*
 * Fires an enemy automatically. While canShoot is set, it casts a ray along its local up for
 * distance units against the layer mask. When the first collider hit is tagged Player, it spawns a
 * bullet and stops casting for cooldown seconds, so anything else on the mask in between blocks
 * the shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaycastExample : MonoBehaviour
{
    public LayerMask layer;
    public float cooldown = 2f;
    public GameObject enemyBulletPrefab;
    public Transform firepoint;
    public float distance = 10f;
    public bool canShoot = true;
    void Update()
    {


        Vector2 direction = transform.up;
        

        if(canShoot == true)
        {
            RaycastHit2D ray = Physics2D.Raycast(transform.position, direction, distance, layer);
            Debug.DrawRay(transform.position, direction * distance, Color.red, 1f);
            
            if (ray.collider != null && ray.collider.CompareTag("Player"))
            {
                StartCoroutine(Shoot());
            }
        }
    }
    IEnumerator Shoot()
    {
        Instantiate(enemyBulletPrefab, firepoint.position, firepoint.rotation);
        canShoot = false;
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
}
