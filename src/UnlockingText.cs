using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement list: once unlocked, its Text takes the unlocked colour; a locked row
/// keeps the look the scene gives it.
/// </summary>
public class UnlockingText : MonoBehaviour
{
    public bool unlocked;
    public Color unlockedColor = Color.white;

    // Update is called once per frame
    void Update()
    {
        if (unlocked)
        {
            GetComponent<Text>().color = unlockedColor;
        }
    }
}
