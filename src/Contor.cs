/*
 * Each frame shows the shared ButtonSelection.Ct as a count out of 7, and shows 7/7 once Ct goes
 * above 7.
 */
using UnityEngine;
using TMPro;

public class Contor : MonoBehaviour
{
	public TextMeshProUGUI TopText;
    void Update()
    {
		if(ButtonSelection.Ct <= 7)
			TopText.text = ButtonSelection.Ct.ToString() + "/7";
		else
			TopText.text = "7/7";
    }
}
