/*
 * On Awake, writes InitSet.self.title into dscFormat and shows it in the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTitleSet : MonoBehaviour 
{
	Text dscText;

    string dscFormat = "订购{0}";

	void Awake()
	{
		dscText = GetComponent<Text>();
		dscText.text = string.Format(dscFormat, InitSet.self.title);
	}
}
