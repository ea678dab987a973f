using UnityEngine;

public class MovingObject : MonoBehaviour
{
    public Transform movingObject; //An object that will be moved across the road
    /// <summary>
    /// The per-step movement is speed / brakes. For example, hard gives 5/15, about 0.33 units per
    /// physics step.
    /// </summary>
    int brakes = 15; //How fast to move (Works with the speed value);
    float speed = 1f; // How fast should the object move. If the next two bools are false, this speed will be used. Otherwise it is altered
    Transform ground;

    [Space]
    public bool moveVertically; // Create our own set of horizontil and vertical movement
    public float startDelay; // Sometimes the game may be laggy. This delay will give some time for loading

    //Limits, so object is not destroyed
    public int heightMaxLimit;
    public int heightMinLimit;
    float widthMaxLimit;
    float widthMinLimit;

    //Keep track of the starting position;
    bool firstTime = true;
    float yAxisOffset;
    float yAxis;
    float clampedYAxis;

    float initialMovingObjectWidth;
    float xAxis;
    float clampedXAxis;

    float limit;
    float clampedLimit;
    bool keepGoing;

    void Start()
    {
        GetGroundWidth();
        SetGameDifficulty();
    }

    /// <summary>
    /// Runs in FixedUpdate, so the movement speed depends on the physics rate and not the frame
    /// rate.
    /// </summary>
    void FixedUpdate() //Used in order to allow the ball to bounce back and forth instead of getting stuck
    {
        if (moveVertically) // Create our own set of horizontil and vertical movement
            MoveObjectVertical();
        else
            MoveObjectHorizontal();
    }

    void GetGroundWidth()
    {
        ground = GameObject.Find("Ground").transform;
    }

    void SetGameDifficulty()
    {
        if (GlobalControl.instance.easy)
        {
            speed = 1;
        }
        // Checked in order, so if several flags were set the last matching one would win.
        if (GlobalControl.instance.medium)
        {
            speed = 2;
        }
        if (GlobalControl.instance.hard)
        {
            speed = 5;
        }
    }

    void MoveObjectHorizontal()
    {
        // keepGoing keeps the object moving after a reload, even while timeSinceLevelLoad is below
        // startDelay.
        if (Time.timeSinceLevelLoad >= startDelay || keepGoing)
        { //Waits until the game is successfully loaded, in order to take all objects
            // The limits are relative to the starting height, so heightMin and heightMax are
            // offsets from that height.
            if (firstTime) //Needed so object can turn back and forth
            {
                yAxisOffset = yAxis = limit = movingObject.transform.position.y;
                firstTime = false;
            }

            // While rising, both clamped values must stay below the top. Once clampedLimit hits
            // the top it stays there, so the object keeps descending.
            if (clampedYAxis < heightMaxLimit + yAxisOffset && clampedLimit < heightMaxLimit + yAxisOffset)
            { //Moves vertically up and down if if it did not reach max heightMaxLimit and is currently not reachig the max height
                limit = yAxis += speed / brakes;
                clampedYAxis = Mathf.Clamp(yAxis, heightMinLimit + yAxisOffset, heightMaxLimit + yAxisOffset);
                clampedLimit = Mathf.Clamp(limit, heightMinLimit + yAxisOffset, heightMaxLimit + yAxisOffset);
            }
            else if (clampedYAxis > heightMinLimit + yAxisOffset)
            { //Turns the object around if the object has reached the max height
                yAxis -= speed / brakes;
                clampedYAxis = Mathf.Clamp(yAxis, heightMinLimit + yAxisOffset, heightMaxLimit + yAxisOffset);
            }
            else { clampedLimit = 0; } //Needed if the game becomes laggy. The game will still continue the object movement.

            // The x and z come from movingObject, which is assumed to be this same or a matching
            // object.
            transform.position = new Vector3(movingObject.transform.position.x, clampedYAxis, movingObject.transform.position.z);
            keepGoing = true;
        }
    }

    void MoveObjectVertical()
    {
        if (Time.timeSinceLevelLoad >= startDelay || keepGoing)
        { //Waits until the game is successfully loaded, in order to take all objects

            if (firstTime) //Needed so object can turn back and forth
            {
                // The range keeps the whole object on the ground. For example, ground 15 wide and
                // object 3 wide gives x from -6 to 6. This assumes the ground is centred at x = 0.
                initialMovingObjectWidth = limit = movingObject.localScale.x;
                xAxis = movingObject.transform.position.x;
                widthMaxLimit = ground.localScale.x / 2 - initialMovingObjectWidth / 2; // Prevent object from moving left and right and going off the ground
                widthMinLimit = ground.localScale.x / -2 + initialMovingObjectWidth / 2; // Prevent object from moving left and right and going off the ground
                firstTime = false;
            }

            // Same back-and-forth scheme as the up-and-down movement, but along x.
            if (clampedXAxis < widthMaxLimit && clampedLimit < widthMaxLimit)
            { //Moves right as long as the movement did not reach the max in width
                limit = xAxis += speed / brakes;
                clampedXAxis = Mathf.Clamp(xAxis, widthMinLimit, widthMaxLimit);
                clampedLimit = Mathf.Clamp(limit, widthMinLimit, widthMaxLimit);

            }
            else if (clampedXAxis > widthMinLimit)
            { //Turns Right to left if the max of the ground width has been reached
                xAxis -= speed / brakes;
                clampedXAxis = Mathf.Clamp(xAxis, widthMinLimit, widthMaxLimit);
            }
            else { clampedLimit = 0; } //Needed if the game becomes laggy. The game will still continue the object movement.

            transform.position = new Vector3(clampedXAxis, movingObject.transform.position.y, movingObject.transform.position.z);
            keepGoing = true;
        }
    }
}
