/*
 * Tracks the player horizontally with a fixed y and z, and on request eases the orthographic size
 * between 4 and 5. CameraEffect picks the direction and restarts the easing, and CameraLogic
 * advances it every frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{ 

    public static CameraFollow instance;

    private Transform player;

    public Vector3 offset;

    private float SIZE_SPEED = .75f;

    /// <summary>
    /// Starts at 0, the idle mode, in which CameraLogic leaves the size untouched.
    /// </summary>
    private int STATE;

    private float SIZE_OFFSET;

    private const int MODE_GROW = 1;

    private const int MODE_SHRINK = 2;

    private const int MODE_IDEL = 0;

    private Camera cam;

    void Start()
    {
	    instance = this;
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        CameraLogic();
        // The player is looked up by tag, and the position is only updated from the next frame on.
        if (player == null)
	    {
		    player = GameObject.FindGameObjectWithTag("PLAYER").transform;
		    return;
	    }

        // Once the game is over the camera stays where it was.
        if (!Constant.GAME_OVER)
	    {
            transform.position = new Vector3(player.position.x + offset.x, offset.y, offset.z);	    
	    }


    }

    void CameraLogic()
    {
        switch (STATE) {

            case MODE_GROW:
                // SIZE_OFFSET reaches 1 after about 1.33 seconds at speed 0.75; SmoothStep clamps
                // it, so the size then stays at 5.
                SIZE_OFFSET += Time.deltaTime * SIZE_SPEED;
                cam.orthographicSize = Mathf.SmoothStep(4f, 5f, SIZE_OFFSET);
                break;

            case MODE_SHRINK:
                SIZE_OFFSET += Time.deltaTime * SIZE_SPEED;
                cam.orthographicSize = Mathf.SmoothStep(5f, 4f, SIZE_OFFSET);
                break;
        }
    }

    internal void CameraEffect(bool mode)
    {
        if (mode)
        {
            // The offset is reset only when the mode changes, so repeated calls with the same
            // value don't restart an easing in progress.
            if (STATE != MODE_GROW)
            {
                SIZE_OFFSET = 0;
                STATE = MODE_GROW;
            }
        }
        else
        {
            if (STATE != MODE_SHRINK)
            {
                SIZE_OFFSET = 0;
                STATE = MODE_SHRINK;
            }
        }
    }
}
