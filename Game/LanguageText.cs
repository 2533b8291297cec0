/*
 * On Awake, swaps a sibling Text's content for the LanguageManager string under Key; an empty Key,
 * no Text or no manager leaves the authored text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
	//Key
	public string Key;

	private void Awake()
	{
		if (string.IsNullOrEmpty(this.Key))
		{
			return;
		}

		var text = this.gameObject.GetComponent<Text>();
		if (text != null)
		{
			if (VELNOTIX.VelnoTixSingleton<VELNOTIX.LanguageManager>.Ins != null)
			{
				text.text = VELNOTIX.VelnoTixSingleton<VELNOTIX.LanguageManager>.Ins.GetString (Key);
			}
		}
	}

}
