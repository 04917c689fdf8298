/*
 * Fills the first child Text on Awake with InitSet.self.title inserted into dscFormat.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthDscSet : MonoBehaviour 
{
	Text dscText;

	string dscFormat = "{0}内容说明";

	void Awake()
	{
		dscText = GetComponentInChildren<Text>();
		dscText.text = string.Format(dscFormat, InitSet.self.title);
	}
}
