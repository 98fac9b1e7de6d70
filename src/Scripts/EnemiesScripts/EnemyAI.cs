/*
 * Steers a NavMesh agent toward the object tagged Player every frame and turns the sprite so its
 * up axis points along the agent's velocity.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public NavMeshAgent enemy;
    Transform target;
    Vector2 direction;
    float angle;

    void Start()
    {
        enemy.updateUpAxis = false;
        enemy.updateRotation = false;

        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        direction = enemy.velocity;
        // Velocity (0,1) gives 90 degrees, minus 90 gives 0, so the sprite's up faces the motion.
        angle = Mathf.Atan2(direction.y, direction.x) * 180 / Mathf.PI;
        transform.rotation = Quaternion.Euler(0, 0, angle - 90f);

        if (target != null)
        {
            enemy.SetDestination(target.position);
        }

        
    }


}
