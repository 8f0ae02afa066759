/*
 * Moves the player between five fixed lanes along z. Update clamps the lane index and snaps the
 * player onto its lane when no move is running. It turns a click on either half of the screen, or
 * an arrow key, into a MoveLeft or MoveRight coroutine, which changes the lane index at once and
 * then slides the position there. It also sets hapToSad from whether the lane matches
 * PlayerCollision's color number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float rate = 10.0f;

    /// <summary>
    /// Lane z positions are 2.185 apart, from z1 at 0 to z5 at 8.74; x and y stay fixed.
    /// </summary>
    private float x = 4.5f;
    private float y = 5.95f;
    private float z1;
    private float z2 = 2.185f;
    private float z3 = 4.37f;
    private float z4 = 6.555f;
    private float z5 = 8.74f;

    private IEnumerator left;
    private IEnumerator right;

    /// <summary>
    /// Lane index 1 to 5, changed by the coroutines the moment they start, not when the slide ends.
    /// </summary>
    public int ZPos;

    private float touchStart;

    private bool cantMoveRight;
    private bool cantMoveLeft;

    public int hapToSad = 1;

    /// <summary>
    /// True while a slide runs; it keeps Update from snapping the player back onto the lane
    /// mid-move.
    /// </summary>
    private bool crrunning;

    private Vector3 newPosition;

    private bool newInput;

    public bool startGame;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(x, y, z3);
        ZPos = 3;
        left = MoveLeft();
        right = MoveRight();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (startGame)
        {
            // Out-of-range indices are pulled back to the edge lane, and the edge flags block
            // further moves that way.
            if (ZPos <= 1)
            {
                cantMoveLeft = true;
                if (ZPos < 1)
                {
                    transform.position = new Vector3(x, y, z1);
                    ZPos = 1;
                }
            }
            else
            {
                cantMoveLeft = false;
            }

            if (ZPos >= 5)
            {
                cantMoveRight = true;
                if (ZPos > 5)
                {
                    transform.position = new Vector3(x, y, z5);
                    ZPos = 5;
                }
            }
            else
            {
                cantMoveRight = false;
            }

            // When idle, this pins the player exactly on its lane, correcting any leftover from an
            // interrupted slide.
            if (ZPos == 1 && crrunning == false)
            {
                transform.position = new Vector3(x, y, z1);
            }

            if (ZPos == 2 && crrunning == false)
            {
                transform.position = new Vector3(x, y, z2);
            }

            if (ZPos == 3 && crrunning == false)
            {
                transform.position = new Vector3(x, y, z3);
            }

            if (ZPos == 4 && crrunning == false)
            {
                transform.position = new Vector3(x, y, z4);
            }

            if (ZPos == 5 && crrunning == false)
            {
                transform.position = new Vector3(x, y, z5);
            }

            if (Input.GetMouseButtonDown(0))
            {
                touchStart = Input.mousePosition.x;
                // Screen.width / 2 is integer division; for example, 1920 gives 960. A click
                // exactly there does nothing.
                if (touchStart < Screen.width / 2 && !cantMoveLeft)
                {
                    crrunning = true;
                    StopAllCoroutines();
                    StartCoroutine(MoveLeft());
                }
                else if (touchStart > Screen.width / 2 && !cantMoveRight)
                {
                    crrunning = true;
                    StopAllCoroutines();
                    StartCoroutine(MoveRight());
                }
            }

            if (Input.GetKeyDown("left") && !cantMoveLeft)
            {
                crrunning = true;

                // Any running lerp is stopped, so the new move starts from the current position
                // and the two do not fight over it.
                newInput = true;
                StopAllCoroutines();
                StartCoroutine(MoveLeft());
            }

            if (Input.GetKeyDown("right") && !cantMoveRight)
            {
                crrunning = true;

                newInput = true;
                StopAllCoroutines();
                StartCoroutine(MoveRight());
            }

            // hapToSad is 1 when the lane index equals the color number, for example lane 2 with
            // colorNum 2, and 0 otherwise.
            if(ZPos != GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().colorNum)
            {
                hapToSad = 0;
            }
            else
            {
                hapToSad = 1;
            }
        }
    }

    private IEnumerator MoveLeft()
    {
        GetComponent<TriggerSound>().playSound4 = true;

        newInput = false;

        // Update has already clamped ZPos, so after the decrement it is 1 to 4, which the branches
        // below cover.
        ZPos -= 1;
        Vector3 startPosition = transform.position;

        if (ZPos == 1)
        {
            newPosition = new Vector3(x, y, z1);
        }

        if (ZPos == 2)
        {
            newPosition = new Vector3(x, y, z2);
        }

        if (ZPos == 3)
        {
            newPosition = new Vector3(x, y, z3);
        }

        if (ZPos == 4)
        {
            newPosition = new Vector3(x, y, z4);
        }


        var i = 0.0f;
        while (i < 1.0f && newInput == false)
        {
            // At rate 10 the slide lasts about 0.1 s. Vector3.Lerp clamps its factor, so the last
            // step lands exactly on the lane.
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPosition, newPosition, i);
            yield return null;
        }
        // Only reached on a full slide. A slide stopped by StopAllCoroutines leaves crrunning true
        // until its replacement finishes.
        crrunning = false;
    }

    private IEnumerator MoveRight()
    {
        GetComponent<TriggerSound>().playSound4 = true;

        newInput = false;

        ZPos += 1;
        Vector3 startPosition = transform.position;

        if (ZPos == 2)
        {
            newPosition = new Vector3(x, y, z2);
        }

        if (ZPos == 3)
        {
            newPosition = new Vector3(x, y, z3);
        }

        if (ZPos == 4)
        {
            newPosition = new Vector3(x, y, z4);
        }

        if (ZPos == 5)
        {
            newPosition = new Vector3(x, y, z5);
        }

        var i = 0.0f;
        while (i < 1.0f && newInput == false)
        {
            i += Time.deltaTime * rate;
            transform.position = Vector3.Lerp(startPosition, newPosition, i);
            yield return null;
        }
        crrunning = false;
    }
}
