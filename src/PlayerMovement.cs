using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // Reference to be used
    public Rigidbody rb;

    [Space]
    public float zForce;
    public float xForce;

    // Bool to see if a certain key was pressed
    bool moveRight = false;
    bool moveLeft = false;
    bool moveForward = false;
    bool moveBackwards = false;

    // Check to see if the player pushed a movement key
    [HideInInspector]
    public bool startedMoving = false; // Used in the timer script

    void FixedUpdate()
    {
        MovePlayerForward();
        MovePlayerBackwards();
        MovePlayerLeft();
        MovePlayerRight();

        EndGameIfPlayerFallsDown();
    }

    void Update()
    {
        FixPlayerRotationOnYAxis();
        IfPlayerPressesWKey();
        IfPlayerPressesSKey();
        IfPlayerPressesAKey();
        IfPlayerPressesDKey();
    }

    private void MovePlayerForward()
    {
        if (moveForward)
        {
            // Forward and backward use a continuous force scaled by deltaTime, while sideways uses
            // a velocity change, so the two axes respond differently to the same values.
            rb.AddForce(0, 0, zForce * Time.deltaTime); // Add forward force
        }
    }

    private void MovePlayerBackwards()
    {
        if (moveBackwards)
        {
            rb.AddForce(0, 0, -zForce * Time.deltaTime); // Add backward force
        }
    }

    private void MovePlayerLeft()
    {
        if (moveLeft)
        {
            rb.AddForce(-xForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
    }

    private void MovePlayerRight()
    {
        if (moveRight)
        {
            rb.AddForce(xForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
    }

    private void EndGameIfPlayerFallsDown()
    {
        // A position beyond ±8 on x counts as falling off. This must match the track width.
        if (rb.position.x <= -8 || rb.position.x >= 8)
        {
            FindObjectOfType<GameManager>().EndGame();
        }
    }

    private void IfPlayerPressesWKey()
    {
        // Input is read in Update and applied in FixedUpdate through these flags, so no key press
        // is lost between physics steps.
        if (Input.GetKey("w") || Input.GetKey("up"))
        {
            moveForward = true;
            // Any first key press starts the timer, and it stays set until the scene reloads.
            startedMoving = true;
        }
        else
        {
            moveForward = false;
        }
    }

    private void IfPlayerPressesSKey()
    {
        if (Input.GetKey("s") || Input.GetKey("down"))
        {
            moveBackwards = true;
            startedMoving = true;
        }
        else
        {
            moveBackwards = false;
        }
    }

    private void IfPlayerPressesAKey()
    {
        if (Input.GetKey("a") || Input.GetKey("left"))
        {
            moveLeft = true;
            startedMoving = true;
        }
        else
        {
            moveLeft = false;
        }
    }

    private void IfPlayerPressesDKey()
    {
        if (Input.GetKey("d") || Input.GetKey("right"))
        {
            moveRight = true;
            startedMoving = true;
        }
        else
        {
            moveRight = false;
        }
    }

    void FixPlayerRotationOnYAxis()
    {
        //Used to fix the player rotation on Y axis
        Vector3 rot = transform.rotation.eulerAngles;
        // Zeroing y each frame keeps the rolling ball from turning away from the track's heading.
        rot.y = 0;
        transform.rotation = Quaternion.Euler(rot);
    }
}
