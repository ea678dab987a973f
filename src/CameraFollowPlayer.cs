/*
 * Moves the camera onto the player every frame, optionally shifted by an offset; only position is
 * set, so rotation is left as is.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    public Transform player;

    public Vector3 offset;

    [Space]
    public bool FirstPerson; //Used for changing camera perspectives

    void Update()
    {
        // The flag is read every frame, so toggling it at runtime switches perspective at once.
        if (FirstPerson)
            MakeCameraFirstPerson();
        else
            MakeCameraThirdPerson();
    }

    void MakeCameraFirstPerson()
    {
        transform.position = player.position;
    }

    void MakeCameraThirdPerson()
    {
        transform.position = player.position + offset;
    }
}
