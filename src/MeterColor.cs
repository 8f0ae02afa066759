using UnityEngine;

/// <summary>
/// Puts the shared main and secondary materials onto this renderer so meters follow palette
/// changes.
/// </summary>
public class MeterColor : MonoBehaviour
{
    private Material[] mRend;
    private Material main;
    private Material secondary;
    public bool meterChange;

    // Start is called before the first frame update
    void Start()
    {
        mRend = GetComponent<Renderer>().sharedMaterials;

        main = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().main;
        secondary = GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().secondary;

        // Slot order matters: slot 1 takes main and slot 0 takes secondary; the renderer needs at
        // least two material slots.
        mRend[1] = main;

        mRend[0] = secondary;

        GetComponent<Renderer>().sharedMaterials = mRend;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
