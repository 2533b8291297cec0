using UnityEngine;
using VELNOTIX;
using UnityEngine.UI;

public class SetGrayAnima : MonoBehaviour {
    public float Speed;
    public bool isBegin=true;
    private Material mat;
    public float MatSetFloat;
    void OnEnable()
    {
        mat = gameObject.GetComponent<Image>().material;
    }

    // Update is called once per frame
    void Update ()
    {
        // Writes the grey switch value every frame while enabled, so MatSetFloat changes take
        // effect at once.
        if (isBegin)
        {
            mat.SetFloat("_GraySwitch", MatSetFloat);
        }
	}
}
