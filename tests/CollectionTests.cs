using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CollectionTests
{
	readonly ITestOutputHelper output;
	public CollectionTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Probe()
	{
		var host = ScreensTests.BootToStartScreen("s\tcurrentAvailabilityCATS\t1,2,1,1\n");
		TestGame.Type(host, "click StartToCollection", "frames 60");
		var cats = PlaceCardSets.cardSetList.First(s => s.characterClass == 5);
		output.WriteLine("reward " + cats.rewardButton.activeInHierarchy);
		foreach (var t in UnityEngine.Object.FindObjectsOfType<TranslatedText>()) output.WriteLine(HostCommands.Path(t.transform) + " [" + t.GetComponent<TMPro.TMP_Text>().text + "] " + t.GetComponent<TMPro.TMP_Text>().enabled);
		output.WriteLine(TranslationManager.GetUITranslation("collection_GUI_tapHint"));
	}
}
