using UnityEngine;

/// <summary>
/// Mirrors the player's dance flag into the animator's funk bool.
/// </summary>
public class ResetDance : MonoBehaviour
{
    public Animator anim;

    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The player is cached at Start, so nothing changes once it is destroyed.
        if(player != null)
        {
            anim.SetBool("funk", player.GetComponent<PlayerCollision>().dance);
        }
    }
}
