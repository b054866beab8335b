/*
 * Renders one avatar model under this transform and keeps its eyes blinking. RenderAvatar spawns
 * the model picked by {group, index} from the Assets pool, resets its transform and this object's
 * scale, strips any Animator, sets layer 0 through SetLayer and broadcasts RequestUpdate down the
 * hierarchy. An EyeColor handed to RegisterEyes is then ticked every frame from Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class RandomPlayerAvatar : MonoBehaviour
{
	public GameObject avatar;
	private bool initialized;
	private Vector3 startScale;
	private int playerNum;
	private List<GameObject> tmpRange;
	private List<List<int>> avatarGroupRanges;
	private Ease ease = Ease.OutElastic;
	
	private int lastAvatarSubNumber;
	private int spawnedSubNumber;
	private GameObject spawnAvatar;

	private int avatarGroup;
	private int avatarNumber;
	private Tween tween;
	private Renderer rend;
	private EyeColor eyeColor;
    private Transform[] allChildren;

	private void Awake()
	{
		startScale = transform.localScale;
		// Attachment points survive; every other child present at start is passed to
		// Persistence.SafePoolDestroy.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			if (!transform.GetChild(i).name.Contains("Attach"))
			{
				Persistence.SafePoolDestroy(transform.GetChild(i).gameObject);
			}
		}
	}
	public GameObject RenderAvatar (int[] avt)
	{
		avatarGroup = avt[0];
		tmpRange = MaterialProvider.AVATARGROUPLIST[avt[0]];
		spawnAvatar = tmpRange[avt[1]];

		avatar = PoolManager.Pools["Assets"].Spawn(spawnAvatar.transform).gameObject;
		Persistence.AddSpawn(avatar.transform);
		
		avatar.transform.parent = transform;
		avatar.transform.localPosition = Vector3.zero;
		avatar.transform.localEulerAngles = Vector3.zero;
		avatar.transform.localScale = new Vector3(1, 1, 1);

		// This object's own scale returns to 1; SwapToAvt copies a scale onto it only after
		// rendering.
		transform.localScale = new Vector3(1, 1, 1);
		if (avatar.GetComponent<Animator>() != null)
		{
			Destroy(avatar.GetComponent<Animator>());
		}
		SetLayer(0,MaterialProvider.Instance.avatarAtlas);
		BroadcastMessage("RequestUpdate", this, SendMessageOptions.DontRequireReceiver);
		return avatar;
	}

	public void RegisterEyes(EyeColor ec)
	{
		eyeColor = ec;
		// Blinking is scheduled as soon as the eyes register.
		ec.NextBlink();
	}

	private void Update()
	{
		if (eyeColor != null)
		{
			eyeColor.BlinkUpdate();
		}
	}

    public void SetLayer(int whichLayer,Material mat)
    {
        allChildren = GetComponentsInChildren<Transform>();

        foreach (Transform child in allChildren)
        {
            child.gameObject.layer = whichLayer;
            rend = child.GetComponent<Renderer>();

            if(rend != null && rend.tag != "eyes" && rend.material == MaterialProvider.Instance.avatarAtlas)
            {
                rend.material = mat;
            }
        }
    }
}
