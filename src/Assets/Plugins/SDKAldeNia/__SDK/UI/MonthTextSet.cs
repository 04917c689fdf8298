/*
 * Each enable relabels the attached Text with one of two fixed strings, picked by the channel and
 * special-user checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTextSet : MonoBehaviour 
{
	Text text;

	void Awake()
	{
		text = GetComponent<Text> ();
	}

	void OnEnable()
	{
		if (!AldeniaManager.GetInstance.IsForceValidateUIChannel () && Payment.GetInstance.GetIsSpecialUser ()) 
		{
			text.text = "确认支付";
		}
		else 
		{
			text.text = "确 认";
		}
	}
}
