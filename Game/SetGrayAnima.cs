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
        if (mat == null)
        {
            // The image gets its own copy of its material, so the grey switch reaches no other image.
            Image image = gameObject.GetComponent<Image>();
            mat = image.material = new Material(image.material);
        }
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
