/*
 * Swaps this renderer's material between MaterialManager's funk and player materials as
 * PlayerCollision.dance turns on and off. Objects tagged PlayerTex also get their _MainTex and
 * _MainTex2 offsets set from their TextureScroll playerNum on each frame of the dance. The change
 * flag records that the funk material is in place, so the player material is restored only once.
 */
using UnityEngine;

public class SetTheFunk : MonoBehaviour
{

    GameObject player;
    GameObject materials;
    Renderer rend;

    bool change;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        materials = GameObject.FindWithTag("MaterialManager");
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        if (player != null)
        {
            if (player.GetComponent<PlayerCollision>().dance)
            {
                // The model's copy made by rend.material last frame is released before the next.
                if (change && gameObject.tag == "PlayerTex")
                {
                    Destroy(rend.sharedMaterial);
                }
                change = true;
                rend.sharedMaterial = materials.GetComponent<MaterialManager>().funk;
                if (gameObject.tag == "PlayerTex")
                {
                    if (GetComponent<TextureScroll>().playerNum == 1)
                    {
                        // Writing through rend.material changes only this renderer's copy, so
                        // MaterialManager's funk material itself keeps its offsets.
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0.35f, 0.5f));
                        rend.material.SetTextureOffset("_MainTex2", new Vector2(0.35f, 0.5f));
                    }
                    if (GetComponent<TextureScroll>().playerNum == 2)
                    {
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0.55f, 0));
                        rend.material.SetTextureOffset("_MainTex2", new Vector2(0.55f, 0));
                    }
                    if (GetComponent<TextureScroll>().playerNum == 3)
                    {
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0.8f, 0));
                        rend.material.SetTextureOffset("_MainTex2", new Vector2(0.8f, 0));
                    }
                    if (GetComponent<TextureScroll>().playerNum == 4)
                    {
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0f, 0));
                        rend.material.SetTextureOffset("_MainTex2", new Vector2(0f, 0));
                    }
                    if (GetComponent<TextureScroll>().playerNum == 5)
                    {
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0.2f, 0.5f));
                        rend.material.SetTextureOffset("_MainTex2", new Vector2(0.2f, 0.5f));
                    }
                }
            }
            else
            {
                if (change)
                {
                    if (gameObject.tag == "PlayerTex")
                    {
                        // Only PlayerTex objects ever hold a copy. For the others, sharedMaterial
                        // is MaterialManager's own funk material, which is therefore left alone.
                        Destroy(rend.sharedMaterial);
                    }
                    rend.sharedMaterial = materials.GetComponent<MaterialManager>().player;
                    change = false;
                }
            }
        }

        
    }
}
