using UnityEngine;
using UnityEngine.UI;

/// <summary>The start screen's character controls: the randomize button that reshuffles every slot.</summary>
public static class CharacterSetup
{
	public static void StartButtons(Transform start)
	{
		Make.Ui("RandomizeButton", start, typeof(Image), typeof(GUIButtonRandomizeCharacters));
	}
}
