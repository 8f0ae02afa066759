using UnityEngine;

/// <summary>
/// Moves a bomb down its lane the way ColorOrbTravel moves an orb; blow is set when the bomb
/// touches the player.
/// </summary>
public class Travel : ColorOrbTravel
{
    public bool blow;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            blow = true;
        }
    }
}
