/*
 * Each frame, sets the texture offset on this renderer's own material instance from playerNum,
 * giving each of the five values its own horizontal slot.
 */
using UnityEngine;

public class PlayerTexture : MonoBehaviour {

    public int rollNum;

    private int superNum;
    private int powerNum;

    public bool power;

    public Texture warm;

    private float l4;
    private float scaleY;
    private float scrollSpeed = .5f;

    private float l1 = 0.35f;
    private float l2 = 0.55f;
    private float l3 = 0.8f;
    private float l5 = 0.2f;

    public int playerNum = 3;

    Renderer rend;

    private int num = 1;

    private GameObject screen;

    // Use this for initialization
    void Start ()
    {
        rend = gameObject.GetComponent<Renderer>();

        screen = GameObject.FindWithTag("PlayerCollision");
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Values 1 and 5 use y 0.5. Values 2 to 4 use scaleY, and 4 uses l4; nothing here assigns
        // either, so both stay 0.
        if(playerNum == 1)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(l1, .5f));
        }

        if(playerNum == 2)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(l2, scaleY));
        }

        if (playerNum == 3)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(l3, scaleY));
            print("COLOR SHOULD BE DIFFERENT");
        }

        if (playerNum == 4)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(l4, scaleY));
        }

        if (playerNum == 5)
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(l5, .5f));
        }
    }

    private void Roll()
    {
        // Integer Random.Range excludes its upper bound: rollNum is 1 to 5, superNum 1 to 25 and
        // powerNum 1 to 11.
        rollNum = Random.Range(1, 6);

        superNum = Random.Range(1, 26);
        powerNum = Random.Range(1, 12);
    }
}
