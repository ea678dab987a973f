/*
 * On hitting an object tagged Obstacle, disables player movement and asks the scene's game manager
 * to end the level.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public PlayerMovement movement;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag.Equals("Obstacle"))
        {
            DisableMovementAndEndGameOnCollision();
        }
    }

    private void DisableMovementAndEndGameOnCollision()
    {
        movement.enabled = false;
        FindObjectOfType<GameManager>().EndGame();
    }
}
