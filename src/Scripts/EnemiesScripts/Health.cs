/*
 * Counts bullet hits on an enemy: each trigger with a Bullet-tagged collider costs one health,
 * destroys the bullet and flashes the sprite red. At zero the enemy reports a kill to the scene's
 * KillCheck, grows for five short steps, leaves an explosion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Health : MonoBehaviour
{
    public int health = 3;
    private KillCheck killCheck;
    public GameObject explosionPrefab;
    private SpriteRenderer sprite;
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        killCheck = Object.FindAnyObjectByType<KillCheck>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            health--;
            Destroy(other.gameObject);
            StartCoroutine(FlashRed());
            // Testing for exactly zero means hits that push health below zero never report a
            // second kill.
            if(health == 0)
            {
                killCheck.AddKill();
                StartCoroutine(DeathEffect());
               
                
            }
        }
    }
    private IEnumerator FlashRed()
    {
        Color originalColor = sprite.color;
        sprite.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprite.color = originalColor;
    }

    private IEnumerator DeathEffect()
    {
        for (int i = 0; i < 5; i++)
        {
            transform.localScale *= 1.1f;
            yield return new WaitForSeconds(0.05f);
        }

        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

}
