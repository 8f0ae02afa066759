/*
 * Makes a screen object bob up and down and, once the player object is gone, brings it in front of
 * the main camera. Score Screen eases toward a fixed offset from the camera, while Burst Screen
 * and Heavy Screen snap to another offset and spin around the Y axis.
 */
using UnityEngine;

public class ScreenMove : MonoBehaviour
{

    GameObject player;
    GameObject mainCam;

    public Vector3 velocity;
    bool scoreMoved;

    bool sidesMoved;

    float originalY;

    float burstStart = -90;
    float heavyStart = 90;

    public float floatStrength = 0.5f;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        mainCam = GameObject.FindWithTag("MainCamera");

        originalY = transform.position.y;
    }
    void Update()
    {
        Hover();

        if (player == null)
        {
            if (gameObject.name == "Score Screen")
            {
                if (!scoreMoved)
                {

                    originalY = mainCam.transform.position.y - 9.01f;

                    Vector3 newPosition = new Vector3(mainCam.transform.position.x - 1.42f, mainCam.transform.position.y - 9.01f, mainCam.transform.position.z);

                    transform.position = Vector3.SmoothDamp(transform.position, newPosition, ref velocity, .1f);
                }
            }

            if (gameObject.name == "Burst Screen" || gameObject.name == "Heavy Screen")
            {
                originalY = mainCam.transform.position.y - 9.63f;
                // This snap runs after Hover in the same frame, so these two screens lose the
                // bobbing offset.
                transform.position = new Vector3(mainCam.transform.position.x + 0.3f, mainCam.transform.position.y - 9.63f, mainCam.transform.position.z);
            }

            if (gameObject.name == "Burst Screen")
            {
                transform.eulerAngles = new Vector3(0, burstStart, 0);
                // Turns one degree per frame: Burst starts at -90 and Heavy at 90, and both turn
                // the same way.
                burstStart--;
            }
            if (gameObject.name == "Heavy Screen")
            {
                transform.eulerAngles = new Vector3(0, heavyStart, 0);
                heavyStart--;
            }
        }
    }
    void Hover()
    {
        // y swings between originalY minus and plus floatStrength on a sine of elapsed seconds,
        // completing one cycle about every 6.28 s. Changing originalY moves the center of the
        // swing.
        transform.position = new Vector3(transform.position.x, originalY + (Mathf.Sin(Time.time) * floatStrength), transform.position.z);
    }
}
