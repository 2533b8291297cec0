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

		var Text = this.gameObject.GetComponent<Text>();
		if (Text != null)
		{
			if (VELNOTIX.VelnoTixSingleton<VELNOTIX.LanguageManager>.Ins != null)
			{
				Text.text = VELNOTIX.VelnoTixSingleton<VELNOTIX.LanguageManager>.Ins.GetString (Key);
			}
		}
	}

}
