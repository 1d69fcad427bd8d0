/*
 * Points the tutorial guide's label and title at localized strings derived from a phase name.
 */
using System;
using UnityEngine;

public class TutorialGuideWidget : PopupBaseType1
{
	override protected void Start()
	{
		base.Start();

		SetupViewTransform (transform.FindChild ("Child"));
		
	}

	public void SetTutorialPhase(string phaseStr)
	{
		if (phaseStr == null)
			return;

        // Text up to the first underscore is dropped: "Step_Intro" gives "Tutorial_Intro". With no
        // underscore, or one at the end, the whole name is kept.
        var underbar = phaseStr.IndexOf("_") + 1;

        if (underbar > phaseStr.Length - 1) {
            underbar = 0;
        }
        phaseStr = "Tutorial_" + phaseStr.Substring(underbar);
        this.transform.Find("Child/Label").GetComponent<TLocalizedString>().stringID = phaseStr;
        this.transform.Find("Child/Title").GetComponent<TLocalizedString>().stringID = phaseStr + "_Title";
	}
}
