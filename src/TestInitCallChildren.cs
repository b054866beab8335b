/*
 * Init sends InitCall with false to each direct child, last child first; children without a
 * handler are ignored.
 */
using UnityEngine;

public class TestInitCallChildren : MonoBehaviour {


	private void Init()
	{
		GameObject childGo;
		for(int i=transform.childCount-1;i>=0;i--)
		{
			childGo=transform.GetChild(i).gameObject;
			childGo.SendMessage("InitCall",false,SendMessageOptions.DontRequireReceiver);
		}
	}
}
