/*
 * Counts EnemyBullet hits on the player, each costing one health, removing the bullet and flashing
 * the sprite red, while Update rewrites the health label. At zero or less a coroutine untags and
 * freezes the player, grows and then hides it, waits panelDelay, shows the death screen through
 * KillCheck and GameManager, and destroys the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class PlayerHealth : MonoBehaviour
{
    public int health = 3;
    public GameManager gameManager;
    public TextMeshProUGUI healthText;
    public GameObject deathPanel;
    public KillCheck killCheck;
    public float panelDelay = 1.5f;
    public AudioClip soundClip;
    public Transform medkit;
    public Transform player;
    private SpriteRenderer sprite;
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();

        if(deathPanel != null)
        {
            deathPanel.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "EnemyBullet")
        {
            health--;
            Destroy(other.gameObject);
            StartCoroutine(FlashRed());

            if (health <= 0)
            {
                StartCoroutine(DeathSequence());
                // Written directly because Update is disabled by the sequence and will not refresh
                // the label again. Pinning it at 0 also hides a negative value.
                healthText.text = "Здоровье:0";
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

    private IEnumerator DeathSequence()
    {
        // Untagging stops Player-tag checks, such as the medkit's and the enemy raycast's, from
        // matching the dying player.
        gameObject.tag = "Untagged";

        // The list includes this script. Disabling a behaviour does not stop its running
        // coroutines, so the sequence carries on while Update and the other scripts stop.
        MonoBehaviour[] scripts = GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour script in scripts)
        {
            script.enabled = false;
        }


        for (int i = 0; i < 5; i++)
        {
            transform.localScale *= 1.1f;
            yield return new WaitForSeconds(0.05f);
        }

        Debug.Log("ИГРОК УМЕР!");


        GetComponent<SpriteRenderer>().enabled = false;


        yield return new WaitForSeconds(panelDelay);

        killCheck.ShowDeathText();
        gameManager.ShowDeathPanel();

        Destroy(gameObject);

        

        
    }

    private void Update()
    {
        healthText.text = $"Здоровье:{health}";
    }

}
