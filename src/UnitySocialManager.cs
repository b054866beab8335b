using UnityEngine;
using DarkTonic.MasterAudio;


/// <summary>
/// Holds no behaviour.
/// </summary>
public class UnitySocialManager : MonoBehaviour
{

	void Awake(){
		
	}
	
}
