/*
 * Wires each configured button to load a named scene and sets the button's label from the same
 * entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace YAProgressBar
{
  public class SceneLoader : MonoBehaviour
  {
    [SerializeField]
    private ButtonScene[] controls;

    void Start()
    {
      for (int i = 0; i < controls.Length; i++)
      {
        // The listener captures this per-iteration copy rather than the loop variable i, which all
        // iterations share.
        string k = controls[i].sceneName;

        controls[i].button.GetComponentInChildren<Text>().text = controls[i].buttonName;
        controls[i].button.onClick.AddListener(() => LoadScene(k));
      }
    }

    private void LoadScene(string sceneName)
    {
       SceneManager.LoadScene(sceneName);
    }

    [System.Serializable]
    private class ButtonScene
    {
      public UnityEngine.UI.Button button;
      public string sceneName;
      public string buttonName;
    }
  }
}
