/*
 * Adds one health to the scene's PlayerHealth when a Player-tagged collider touches this medkit,
 * then removes the medkit.
 */
using UnityEngine;

public class MedkitConsume : MonoBehaviour
{
    
    private PlayerHealth playerHealth;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerHealth.health++;
            Destroy(gameObject);
        }
    }
    void Start()
    {
        playerHealth = Object.FindAnyObjectByType<PlayerHealth>();
    }





}
