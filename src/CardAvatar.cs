using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character figure on a card: SpawnAvatar puts a copy of the avatar prefab
/// (MaterialProvider.AVATARGROUPLIST[class][index]) on the card, and the card materials show it in
/// colour when owned (or being revealed), greyed when not, or black for classes that stay dark
/// until unlocked. The card classes broadcast SetColor with the card colour, which tints the
/// card's background images.
/// </summary>
public class CardAvatar : MonoBehaviour
{
	/// <summary>
	/// Where the figure stands; this object when not set.
	/// </summary>
	public Transform attach;
	public float avatarScale = 1f;
	/// <summary>
	/// Card images that take the card colour.
	/// </summary>
	public Image[] tintImages;

	private GameObject avatar;
	private Renderer[] renderers;
	private bool[] usesAtlas;
	private int[] avt;

	public void SpawnAvatar(int[] newAvt)
	{
		if (avatar != null)
		{
			Destroy(avatar);
		}
		avt = new int[] { newAvt[0], newAvt[1] };

		Transform parent = attach != null ? attach : transform;
		GameObject prefab = MaterialProvider.AVATARGROUPLIST[avt[0]][avt[1]];
		avatar = Instantiate<GameObject>(prefab);
		avatar.transform.SetParent(parent, false);
		avatar.transform.localPosition = Vector3.zero;
		avatar.transform.localEulerAngles = Vector3.zero;
		avatar.transform.localScale = new Vector3(avatarScale, avatarScale, avatarScale);

		// The card camera only sees the card's layer. Eyes keep their own material, as in
		// RandomPlayerAvatar.SetLayer.
		renderers = avatar.GetComponentsInChildren<Renderer>();
		usesAtlas = new bool[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			usesAtlas[i] = renderers[i].sharedMaterial == MaterialProvider.Instance.avatarAtlas;
		}
		foreach (Transform child in avatar.GetComponentsInChildren<Transform>())
		{
			child.gameObject.layer = parent.gameObject.layer;
		}
		RefreshMaterial();
	}

	/// <summary>
	/// Colour for an owned card, grey (or black for darkUntilUnlocked classes) for one not owned.
	/// </summary>
	public void RefreshMaterial()
	{
		if (avatar == null)
		{
			return;
		}
		CharacterClassDataSet set = CharacterClassData.characterClasses[avt[0]];
		MaterialProvider mp = MaterialProvider.Instance;
		if (set.currentAvailability[avt[1]] > 0)
		{
			SetMaterials(mp.cardMatAtlas, mp.cardMatPalette);
		}
		else if (set.darkUntilUnlocked)
		{
			SetMaterials(mp.cardMatAtlasBlack, mp.cardMatPaletteBlack);
		}
		else
		{
			SetMaterials(mp.cardMatAtlasGreyscale, mp.cardMatPaletteGreyscale);
		}
	}

	/// <summary>
	/// A card being revealed shows in colour whatever the owned count says.
	/// </summary>
	public void RevealMaterial()
	{
		if (avatar == null)
		{
			return;
		}
		SetMaterials(MaterialProvider.Instance.cardMatAtlas, MaterialProvider.Instance.cardMatPalette);
	}

	public void SetColor(Color cardColor)
	{
		if (tintImages == null)
		{
			return;
		}
		foreach (Image image in tintImages)
		{
			if (image != null)
			{
				image.color = cardColor;
			}
		}
	}

	void SetMaterials(Material atlasMat, Material paletteMat)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			if (renderers[i] == null || renderers[i].CompareTag("eyes"))
			{
				continue;
			}
			renderers[i].sharedMaterial = usesAtlas[i] ? atlasMat : paletteMat;
		}
	}
}
