using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 10f;
    public float lifeTime = 3f;
    void Start()
    {
        Destroy(gameObject, lifeTime);  
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so the bullet travels along its own up axis.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
