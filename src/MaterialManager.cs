/*
 * Keeps a set of materials in step with the game state. It picks them out of the materials array
 * once. Every frame it slides the main, secondary and shark textures sideways to match a numbered
 * choice, and it swaps all five textured materials to the next palette when a super fruit is
 * flagged. While the player's dance flag is on, it cycles three blend materials through a pastel,
 * bright and warm loop. PlayerCollision sets superFruit and reads brightFruit and warmFruit back
 * to decide when to dance.
 */
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
    private int playerTexture;
    public Material[] materials;

    public Texture bright;
    public Texture warm;
    public Texture pastel;

  

    public Material main;
    public Material secondary;

    public Material player;
    public Material playerMaterial;
    public Material deactivated;

    public Material shark;

    public Material brightToWarm;
    public Material warmToPastel;
    public Material pastelToBright;
    public Material funk;

    /// <summary>
    /// ptb, btw and wtp mark which blend material StartTheFunk is raising. The change flags below
    /// hand over to the next one a frame after its blend reaches 1.
    /// </summary>
    private bool ptb = true;
    private bool btw = false;
    private bool wtp = false;

    private bool changeBTW = false;
    private bool changeWTP = false;
    private bool changePTB = false;

    public int sharkTexture;

    /// <summary>
    /// Blend step per frame: from 0 a blend needs about 20 frames (20 × 0.05) to reach 1, so the
    /// speed follows the frame rate.
    /// </summary>
    private float amount = 0.05f;

    public int palletNum = 1;

    public bool superFruit = false;

    public bool brightFruit = false;
    public bool warmFruit = false;
    public bool pastelFruit = false;

    public bool allFruit = false;

    private void Awake()
    {
        // GameColors must run first, because the lines below set textures on the materials it
        // picks out of the array.
        GameColors();

        playerTexture = GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum;
        sharkTexture = 1;

        main.SetTexture("_MainTex", bright);
        secondary.SetTexture("_MainTex", bright);
        player.SetTexture("_MainTex", bright);
        playerMaterial.SetTexture("_MainTex", bright);
        shark.SetTexture("_MainTex", bright);
    }

    private void Update()
    {
        // playerTexture is only refreshed while an object tagged Player exists. Otherwise the last
        // value read keeps driving the offsets.
        if (GameObject.FindWithTag("Player") != null)
        {
            playerTexture = GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().playerNum;
        }
        // Values 1 to 5 slide main to x offsets 0.1, 0.3, 0.5, 0.7 and 0.9, with secondary 0.01
        // further; for example, 3 gives 0.5 and 0.51. Any other value leaves the offsets as they
        // were.
        if(playerTexture == 1)
        {
            main.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
            secondary.SetTextureOffset("_MainTex", new Vector2(0.11f, 0));
        }
        if (playerTexture == 2)
        {
            main.SetTextureOffset("_MainTex", new Vector2(0.3f, 0));
            secondary.SetTextureOffset("_MainTex", new Vector2(0.31f, 0));
        }
        if (playerTexture == 3)
        {
            main.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
            secondary.SetTextureOffset("_MainTex", new Vector2(0.51f, 0));
        }
        if (playerTexture == 4)
        {
            main.SetTextureOffset("_MainTex", new Vector2(0.7f, 0));
            secondary.SetTextureOffset("_MainTex", new Vector2(0.71f, 0));
        }
        if (playerTexture == 5)
        {
            main.SetTextureOffset("_MainTex", new Vector2(0.9f, 0));
            secondary.SetTextureOffset("_MainTex", new Vector2(0.91f, 0));
        }

        // One-shot request from a super fruit pickup. Clearing it after NextPallet makes each
        // pickup advance the palette once.
        if(superFruit == true)
        {
            NextPallet();

            GameObject.FindWithTag("PlayerTex").GetComponent<TextureScroll>().texChange = true;

            superFruit = false;
        }
        
        // Shark offsets step by 0.2 from 0, so sharkTexture 4 gives 0.6.
        if(sharkTexture == 1)
        {
            shark.SetTextureOffset("_MainTex", new Vector2(0, 0));
        }
        if (sharkTexture == 2)
        {
            shark.SetTextureOffset("_MainTex", new Vector2(0.2f, 0));
        }
        if (sharkTexture == 3)
        {
            shark.SetTextureOffset("_MainTex", new Vector2(0.4f, 0));
        }
        if (sharkTexture == 4)
        {
            shark.SetTextureOffset("_MainTex", new Vector2(0.6f, 0));
        }
        if (sharkTexture == 5)
        {
            shark.SetTextureOffset("_MainTex", new Vector2(0.8f, 0));
        }

        // While the player dances, the blend cycle advances one step per frame. Otherwise every
        // blend is zeroed and the cycle is rearmed to restart at pastelToBright.
        if(GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().dance == true)
        {
            StartTheFunk();
        }
        else
        {
            brightToWarm.SetFloat("_Blend", 0);
            pastelToBright.SetFloat("_Blend", 0);
            warmToPastel.SetFloat("_Blend", 0);
            funk = pastelToBright;
            btw = false;
            wtp = false;
            ptb = true;
            changeBTW = false;
            changeWTP = false;
            changePTB = false;
        }
    }

    private void GameColors()
    {
        // Fixed slots: the inspector array needs at least nine entries in this order, or indexing
        // throws.
        main = materials[0];
        secondary = materials[1];
        player = materials[2];
        deactivated = materials[3];
        shark = materials[4];
        brightToWarm = materials[5];
        warmToPastel = materials[6];
        pastelToBright = materials[7];
        playerMaterial = materials[8];

        // pastelToBright starts fully blended, but Update sets it back to 0 on the first frame the
        // player is not dancing.
        pastelToBright.SetFloat("_Blend", 1);
    }

    private void NextPallet()
    {
        

        // Only one branch runs per call, because palletNum changes only at the end, and branch 3
        // sets it to 0 so the increment wraps it to 1. Trace: 1 gives warm and sets brightFruit, 2
        // gives pastel and sets warmFruit, and 3 gives bright, sets pastelFruit and returns to 1.
        if (palletNum == 1)
        {
            main.SetTexture("_MainTex", warm);
            secondary.SetTexture("_MainTex", warm);
            player.SetTexture("_MainTex", warm);
            playerMaterial.SetTexture("_MainTex", warm);

            shark.SetTexture("_MainTex", warm);

            brightFruit = true;

        }
        if (palletNum == 2)
        {
            main.SetTexture("_MainTex", pastel);
            secondary.SetTexture("_MainTex", pastel);
            player.SetTexture("_MainTex", pastel);
            playerMaterial.SetTexture("_MainTex", pastel);

            shark.SetTexture("_MainTex", pastel);

            warmFruit = true;
        }
        if (palletNum == 3)
        {
            main.SetTexture("_MainTex", bright);
            secondary.SetTexture("_MainTex", bright);
            player.SetTexture("_MainTex", bright);
            playerMaterial.SetTexture("_MainTex", bright);

            shark.SetTexture("_MainTex", bright);

            pastelFruit = true;

            palletNum = 0;
        }
        palletNum++;
    }

    private void StartTheFunk()
    {

        // Hand-overs run before the advance steps. A stage that finished last call has its blend
        // reset to 0, and the next stage takes its first 0.05 step in this same call.
        if (changePTB == true)
        {
            btw = true;
            pastelToBright.SetFloat("_Blend", 0);
            changePTB = false;
        }

        if (changeBTW == true)
        {
            wtp = true;
            brightToWarm.SetFloat("_Blend", 0);
            changeBTW = false;
        }

        if (changeWTP == true)
        {
            ptb = true;
            warmToPastel.SetFloat("_Blend", 0);
            changeWTP = false;
        }

        // The blend is read, raised and written back each call. On reaching 1, funk points at the
        // next material and the hand-over happens next call: pastelToBright, then brightToWarm,
        // then warmToPastel, then back.
        if (ptb == true)
        {
            float blend = pastelToBright.GetFloat("_Blend");

            blend += amount;

            pastelToBright.SetFloat("_Blend", blend);

            if (pastelToBright.GetFloat("_Blend") >= 1)
            {
                funk = brightToWarm;
                ptb = false;
                changePTB = true;
            }
        }

        if (btw == true)
        {
            float blend = brightToWarm.GetFloat("_Blend");
            

            blend += amount;

            brightToWarm.SetFloat("_Blend", blend);

            if (brightToWarm.GetFloat("_Blend") >= 1)
            {
                funk = warmToPastel;
                btw = false;
                changeBTW = true;
            }
        }

        if (wtp == true)
        {
            float blend = warmToPastel.GetFloat("_Blend");

            blend += amount;

            warmToPastel.SetFloat("_Blend", blend);

            if (warmToPastel.GetFloat("_Blend") >= 1)
            {
                funk = pastelToBright;
                wtp = false;
                changeWTP = true;
            }
        }
    }
}
