/*
 * Moves the camera to follow the ball, or the player carrying it, at z = -10. Horizontal limits
 * are chosen from the screen width at start. Inside those limits the camera centres on the target
 * only while its y is within ±18; outside them the camera's x is pinned to the limit and its y
 * follows the target. The camera stops moving at half time and when time is up.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject ball;
    /// <summary>
    /// True while the ball has no parent; the carrier's position is followed otherwise.
    /// </summary>
    private bool followBall;
    /// <summary>
    /// Velocity state that SmoothDamp carries from one frame to the next.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    public float sWidth;
    /// <summary>
    /// Holds the left camera limit at index 0 and the right limit at index 1.
    /// </summary>
    public float[] xPos;
    // Start is called before the first frame update
    void Start()
    {
        // Read only once, so resizing the window later does not change the limits.
        sWidth = Screen.width;
        xPos = new float[2];

        CheckWidth();

        // Found by its exact name, so the scene must have an active object called "Ball".
        ball = GameObject.Find("Ball");
    }

    /// <summary>
    /// Limits are keyed to exact pixel widths. Any other width takes the 1920 limits.
    /// </summary>
    void CheckWidth()
    {
        // The width is cast to int before matching against the listed widths.
        switch((int)sWidth)
        {
            case 480:
                xPos[0] = -6.7f;
                xPos[1] = 6.7f;
                break;

            case 800:
                xPos[0] = -6.1f;
                xPos[1] = 6.1f;
                break;

            case 854:
                xPos[0] = -5.58f;
                xPos[1] = 5.58f;
                break;

            case 960:
                xPos[0] = -5.58f;
                xPos[1] = 5.58f;
                break;

            case 1024:
                xPos[0] = -5.9f;
                xPos[1] = 5.9f;
                break;

            case 1280:
                xPos[0] = -5.68f;
                xPos[1] = 5.68f;
                break;

            default:
            case 1920:
                xPos[0] = -5.66f;
                xPos[1] = 5.66f;
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(ball.transform.parent != null)
        {
            followBall = false;
        }
        else
        {
            followBall = true;
        }

        // The manager is looked up on the main camera every frame.
        if(!Camera.main.GetComponent<OnePlayerManager>().halfTime && !Camera.main.GetComponent<OnePlayerManager>().timeUp)
        {
            if (!followBall)
            {
                // Here the carrier's position is the target, since the ball sits under the
                // carrier's transform.
                if(ball.transform.parent.transform.position.x >= xPos[0])
                {
                    if(ball.transform.parent.transform.position.x <= xPos[1])
                    {
                        if(ball.transform.parent.transform.position.y >= -18f)
                        {
                            if(ball.transform.parent.transform.position.y <= 18f)
                            {
                                // With a smooth time of 0, SmoothDamp reaches the target
                                // essentially at once.
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(ball.transform.parent.transform.position.x, ball.transform.parent.transform.position.y, -10), ref velocity, 0);
                            }
                        }
                    }
                    else
                    {
                        // In this branch x is already past the right limit, so the camera pins
                        // there. For example, with limits of ±5.66 a target at (7, 3) places the
                        // camera at (5.66, 3, -10).
                        if (ball.transform.parent.transform.position.x <= xPos[0])
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[0], ball.transform.parent.transform.position.y, -10), ref velocity, 0);
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[1], ball.transform.parent.transform.position.y, -10), ref velocity, 0);
                        }
                    }
                }
                else
                {
                    // Left of the band, the camera pins to xPos[0] and follows the target's y with
                    // no ±18 check.
                    if (ball.transform.parent.transform.position.x <= xPos[0])
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[0], ball.transform.parent.transform.position.y, -10), ref velocity, 0);
                    }
                    else
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[1], ball.transform.parent.transform.position.y, -10), ref velocity, 0);
                    }
                }
            }
            else
            {
                // Same placement rules as above, using the loose ball's own position.
                if(ball.transform.position.x >= xPos[0])
                {
                    if(ball.transform.position.x <= xPos[1])
                    {
                        if(ball.transform.position.y >= -18f)
                        {
                            if(ball.transform.position.y <= 18f)
                            {
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(ball.transform.position.x, ball.transform.position.y, -10), ref velocity, 0);
                            }
                        }
                    }
                    else
                    {
                        if (ball.transform.position.x <= xPos[0])
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[0], ball.transform.position.y, -10), ref velocity, 0);
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[1], ball.transform.position.y, -10), ref velocity, 0);
                        }
                    }
                }
                else
                {
                    if (ball.transform.position.x <= xPos[0])
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[0], ball.transform.position.y, -10), ref velocity, 0);
                    }
                    else
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(xPos[1], ball.transform.position.y, -10), ref velocity, 0);
                    }
                }
            }
        }
    }
}
