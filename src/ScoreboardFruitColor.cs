/*
 * Tints a SpriteRenderer with a color chosen by palette number and by the name of its parent
 * object, Lane1 to Lane5. Start works out palette 1, applies it and then deactivates the object.
 * While the object is active, Update compares the MaterialManager's palletNum with the last
 * applied palette and, when it differs, looks up and applies the new color. Colors are stored as
 * 0–255 values and converted to Unity's 0–1 range just before they are assigned.
 */
using UnityEngine;

public class ScoreboardFruitColor : MonoBehaviour
{

    SpriteRenderer m_SpriteRenderer;
    Color m_NewColor;

    float m_Red;
    float m_Blue;
    float m_Green;

    float rawR;
    float rawB;
    float rawG;

    GameObject materials;

    GameObject parent;

    /// <summary>
    /// Starts at 1 so Start applies palette 1 without reading MaterialManager; Update then picks up
    /// any other palette.
    /// </summary>
    int paletteCheck = 1;

    void Start()
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();

        materials = GameObject.FindWithTag("MaterialManager");

        parent = transform.parent.gameObject;

        DetermineLane();

        ProcessRGB(rawR, rawB, rawG);

        // An inactive object gets no Update calls, so palette changes are only picked up while the
        // object is active.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (paletteCheck != materials.GetComponent<MaterialManager>().palletNum)
        {
            paletteCheck = materials.GetComponent<MaterialManager>().palletNum;
            DetermineLane();
            ProcessRGB(rawR, rawB, rawG);
        }
    }

    /// <summary>
    /// Sets the raw values for the current palette and lane. A parent name or palette outside those
    /// listed leaves the previous values in place, and before any match those are 0, which gives
    /// black.
    /// </summary>
    void DetermineLane()
    {
        if (paletteCheck == 1)
        {
            if (parent.name == "Lane1")
            {
                rawR = 43;
                rawB = 84;
                rawG = 234;
            }
            if (parent.name == "Lane2")
            {
                rawR = 77;
                rawB = 222;
                rawG = 241;
            }
            if (parent.name == "Lane3")
            {
                rawR = 251;
                rawB = 78;
                rawG = 75;
            }
            if (parent.name == "Lane4")
            {
                rawR = 250;
                rawB = 250;
                rawG = 74;
            }
            if (parent.name == "Lane5")
            {
                rawR = 53;
                rawB = 227;
                rawG = 135;
            }
        }

        if (paletteCheck == 2)
        {
            if (parent.name == "Lane1")
            {
                rawR = 203f;
                rawB = 18f;
                rawG = 17f;
            }
            if (parent.name == "Lane2")
            {
                rawR = 245f;
                rawB = 188f;
                rawG = 0f;
            }
            if (parent.name == "Lane3")
            {
                rawR = 236f;
                rawB = 236f;
                rawG = 0f;
            }
            if (parent.name == "Lane4")
            {
                rawR = 190f;
                rawB = 255f;
                rawG = 86f;
            }
            if (parent.name == "Lane5")
            {
                rawR = 103f;
                rawB = 203f;
                rawG = 19f;
            }
        }

        if (paletteCheck == 3)
        {
            if (parent.name == "Lane1")
            {
                rawR = 160f;
                rawB = 100f;
                rawG = 215f;
            }
            if (parent.name == "Lane2")
            {
                rawR = 255f;
                rawB = 120f;
                rawG = 166f;
            }
            if (parent.name == "Lane3")
            {
                rawR = 229f;
                rawB = 181f;
                rawG = 229f;
            }
            if (parent.name == "Lane4")
            {
                rawR = 152f;
                rawB = 246f;
                rawG = 246f;
            }
            if (parent.name == "Lane5")
            {
                rawR = 199f;
                rawB = 243f;
                rawG = 178f;
            }
        }
    }
    /// <summary>
    /// Turns each 0–255 value into 0–1 by computing 255 / v and then its reciprocal, which is v /
    /// 255. For example, 51 gives 255 / 51 = 5 and then 0.2. Zero is handled on its own because 255
    /// / 0 would be a float division by zero.
    /// </summary>
    void ProcessRGB(float red, float blue, float green)
    {
        if (red != 0)
        {
            float x = (255 / red);
            m_Red = (1 / x);
        }
        else 
        {
            m_Red = 0;
        }

        if (blue != 0)
        {
            float y = (255 / blue);
            m_Blue = (1 / y);
        }
        else
        {
            m_Blue = 0;
        }

        if (green != 0)
        {
            float z = (255 / green);
            m_Green = (1 / z);
        }
        else
        {
            m_Green = 0;
        }

        // Color takes red, green and blue in that order, so the value passed as blue lands in the
        // green channel and the value passed as green lands in the blue channel.
        m_SpriteRenderer.color = new Color(m_Red, m_Blue, m_Green);
    }
}
