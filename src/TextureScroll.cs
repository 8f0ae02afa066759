/*
 * Drives texture offsets for colour orbs, the player's textured mesh and the Super Fruit. At
 * Start, a colour orb rolls a column of its texture and may become a Super Fruit or a power orb.
 * On contact with the player, the orb hands its column to the PlayerTex object, whose Update keeps
 * its own offset in step. Each frame, orbs also take the palette texture chosen by the
 * MaterialManager, and a Super Fruit cycles through all five columns.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour
{
    private float scrollSpeed = 0.5f;
    /// <summary>
    /// Horizontal offsets of texture columns 1-5; l4 and scaleY are never assigned and stay 0.
    /// </summary>
    private float l1 = 0.35f;
    private float l2 = 0.55f;
    private float l3 = 0.8f;
    private float l4;
    private float l5 = 0.2f;
    private float scaleY;
    private Renderer rend;
    private GameObject screen;
    /// <summary>
    /// Frame counter for the Super Fruit column cycle.
    /// </summary>
    private int num = 1;
    /// <summary>
    /// Column 1-5 rolled at Start and passed to the player on contact.
    /// </summary>
    public int rollNum;
    private int superNum;
    private int powerNum;
    public bool power;
    /// <summary>
    /// Column shown by the PlayerTex object; Start sets it to 3 on every instance, and an orb
    /// collision overwrites it.
    /// </summary>
    public int playerNum;
    public Texture warm;
    public bool texChange;

    void Start ()
    {
        rend = this.gameObject.GetComponent<Renderer>();
        screen = GameObject.FindWithTag("PlayerCollision");
        playerNum = 3;

        if (this.gameObject.tag == "ColorOrb")
        {
            // Child 0 is the power marker, kept hidden unless the power roll below shows it.
            transform.GetChild(0).gameObject.SetActive(false);
            Roll();
            if (rollNum == 1)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l1, scaleY));
            }

            if (rollNum == 2)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l2, scaleY));
            }

            if (rollNum == 3)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l3, scaleY));
            }

            if (rollNum == 4)
            {
                // Column 4 is the only one shifted vertically, by 0.1.
                rend.material.SetTextureOffset("_MainTex", new Vector2(l4, 0.1f));
            }

            if (rollNum == 5)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l5, scaleY));
            }

            // superNum 1 out of 1-29 gives about a 1 in 29 chance of a Super Fruit, which is
            // scaled up and never gets the power marker.
            if (superNum == 1)
            {
                this.gameObject.name = "Super Fruit";
                transform.localScale = new Vector3(350f, 350f, 350f);
            }

            // powerNum values 1-3 out of 1-11 give about a 3 in 11 chance.
            if (powerNum <= 3 && this.gameObject.name != "Super Fruit")
            {
                power = true;
                transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    void Update () {

        // The player mesh switches to the shared player material once each time texChange is
        // raised.
        if (this.gameObject.name == "pCube14" && texChange)
        {
            rend.sharedMaterial = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().playerMaterial;
            texChange = false;
        }

        if (this.gameObject.tag == "ColorOrb")
        {
            // The palette is re-applied every frame, so a palletNum change also shows on orbs
            // already in play.
            if (GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().palletNum == 2)
            {
                rend.material.SetTexture("_MainTex", GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().warm);
            }

            if (GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().palletNum == 3)
            {
                rend.material.SetTexture("_MainTex", GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().pastel);
            }

            if (GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().palletNum == 1)
            {
                rend.material.SetTexture("_MainTex", GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().bright);
            }

            // Once the player has a power-up running, remaining power orbs lose their marker for
            // good.
            if (power && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().powerUp)
            {
                power = false;
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        if (this.gameObject.tag == "PlayerTex")
        {
            if (playerNum == 1)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l1, 0.5f));
            }

            if (playerNum == 2)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l2, scaleY));
            }

            if (playerNum == 3)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l3, scaleY));
            }

            if (playerNum == 4)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l4, scaleY));
            }

            if (playerNum == 5)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l5, 0.5f));
            }

            // While the player dances, the second texture slot follows the same column.
            if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance)
            {
                if (playerNum == 1)
                {
                    rend.material.SetTextureOffset("_MainTex2", new Vector2(l1, 0.5f));
                }

                if (playerNum == 2)
                {
                    rend.material.SetTextureOffset("_MainTex2", new Vector2(l2, scaleY));
                }

                if (playerNum == 3)
                {
                    rend.material.SetTextureOffset("_MainTex2", new Vector2(l3, scaleY));
                }

                if (playerNum == 4)
                {
                    rend.material.SetTextureOffset("_MainTex2", new Vector2(l4, scaleY));
                }

                if (playerNum == 5)
                {
                    rend.material.SetTextureOffset("_MainTex2", new Vector2(l5, 0.5f));
                }
            }
        }

        //Super Fruit
        if (this.gameObject.name == "Super Fruit")
        {
            // num advances once per frame, and values 1, 11, 21, 31 and 41 switch to columns 1-5.
            // At 41 it drops to -9 and then -8, reaching 1 again ten frames later, so each column
            // holds for 10 frames in a 50-frame cycle that depends on frame rate.
            if (num == 1)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l1, 0.5f));
            }

            if (num == 11)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l2, scaleY));
            }

            if (num == 21)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l3, scaleY));
            }

            if (num == 31)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l4, scaleY));
            }

            if (num == 41)
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(l5, 0.5f));
                num = -9;
            }
            num++;
        }
    }

    private void Roll()
    {
        // The int overload excludes its upper bound: rollNum is 1-5, superNum 1-29 and powerNum
        // 1-11.
        rollNum = Random.Range(1, 6);

        superNum = Random.Range(1, 30);
        powerNum = Random.Range(1, 12);
    }

    void OnCollisionEnter(Collision other)
    {

        // A Super Fruit leaves the player's colour unchanged.
        if (other.gameObject.tag == "Player" && this.gameObject.name != "Super Fruit")
        {
            GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum = rollNum;
        }
        
    }
}
