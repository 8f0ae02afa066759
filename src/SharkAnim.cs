/*
 * Drives the shark's bite animation from collisions with the player. After the player is gone it
 * runs a frame-counted exit: bite clears at 20 frames, from 60 the shark falls under gravity and
 * shifts 0.4 along x each frame, and at 120 it is destroyed.
 */
using UnityEngine;

public class SharkAnim : MonoBehaviour {

    public Animator anim;
    public bool bite;

    GameObject player;
    int i;

	void Start () 
    {
        anim = GetComponent<Animator>();
        player = GameObject.FindWithTag("Player");
    }

    void Update () 
    {
        anim.SetBool("bite", bite);

        if (player == null)
        {
            i++;
            if (i >= 20)
            {
                bite = false;
            }
            if (i >= 60)
            {
                GetComponent<Rigidbody>().useGravity = true;
                float x = transform.position.x + 0.4f;
                transform.position = new Vector3(x, transform.position.y, transform.position.z);
            }
            if (i >= 120)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnCollisionEnter (Collision other)
    {
        if (other.gameObject == player)
        {
            bite = true;
        }
    }
}
