/*
 * Gives a UI image its own copy of its material on first enable. On every enable, it sets the
 * shader's hue, saturation and value floats from the chosen colour preset.
 */
using VELNOTIX;
using UnityEngine;
using UnityEngine.UI;

public class HSVContral : MonoBehaviour
{
    public HSVColorType ColorType;
    private Material mat;

    private void OnEnable()
    {
        if (mat == null)
        {
            // The image gets its own copy of its material, so these settings reach no other image.
            Image image = GetComponent<Image>();
            mat = image.material = new Material(image.material);
        }
        SetColor(ColorType);
    }

    /// <summary>
    /// Values go straight to the shader properties, and a type with no case leaves the material
    /// unchanged.
    /// </summary>
    private void SetColor(HSVColorType type)
    {
        switch (type)
        {
            case HSVColorType.Red:
                mat.SetFloat("_Hue",0);
                mat.SetFloat("_Saturation",1);
                mat.SetFloat("_Value",1);
                break;
            case HSVColorType.Blue:
                mat.SetFloat("_Hue", 212);
                mat.SetFloat("_Saturation", 1);
                mat.SetFloat("_Value", 1.58f);
                break;
            case HSVColorType.Violet:
                mat.SetFloat("_Hue", 269);
                mat.SetFloat("_Saturation", 1);
                mat.SetFloat("_Value", 1.58f);
                break;
            // Unlike the other presets, this one raises saturation rather than value.
            case HSVColorType.green:
                mat.SetFloat("_Hue", 97);
                mat.SetFloat("_Saturation", 2.22f);
                mat.SetFloat("_Value", 1);
                break;
        }
    }
}
