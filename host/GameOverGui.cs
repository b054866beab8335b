using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-over part of the game GUI: the TeaserContainer (always active, so Control and the level-up
/// sequence find it) laying its teasers out in the game-over group, and the teaser prefab.
/// </summary>
public static class GameOverGui
{
	public static void Build(Transform r, GameObject gameOverGroup)
	{
		TeaserContainer teasers = Make.Ui("TeaserContainer", r).Add<TeaserContainer>();
		teasers.container = Make.Ui("Teasers", gameOverGroup.transform).transform;
		teasers.teaserPrefab = TeaserPrefab();
	}

	static GameObject TeaserPrefab()
	{
		GameObject go = Make.Prefab("Teaser", typeof(RectTransform), typeof(Image));
		Button button = go.Add<Button>();
		go.Add<SetTeaserButtonType>();
		Make.Set(go.Add<Teaser>(), "button", button);
		Make.Text("Text", go.transform);
		return go;
	}
}
