/*
 * Moves this object's local position toward one of three preset offsets, one for each CameraType
 * value. SetCameraType chooses the offset and raises a flag. Update then closes the gap each
 * frame, and clears the flag once the gap is under 0.01 units.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {


	static GameCamera _instance;
	public static GameCamera Instance
	{get{if(_instance==null){_instance=FindObjectOfType(typeof(GameCamera)) as GameCamera;}return _instance;}}
	public enum CameraType {vanilla, travel,modeSelect};
	/// <summary>
	/// SetCameraType indexes this array by the CameraType value, so its order must match vanilla,
	/// travel, modeSelect.
	/// </summary>
	public Vector3[] targets=new Vector3[]{Vector3.zero,new Vector3(0f,2f,0f),new Vector3(10f,0f,0f)};

	public float moveTime=1f;
	Transform trans;
	public CameraType mode;

	private Vector3 target;
	private bool changed;
	private Vector3 diff;
	public void SetCameraType(CameraType newType)
	{
		changed=true;
		target=targets[(int)newType];
		mode=newType;		
	}
	
	int camNum;
	
	private int randX=1;
	public void RandomShowOffset()
	{
		
		// The offset is applied again only while already in modeSelect, which restarts the
		// movement toward it.
		if(mode==CameraType.modeSelect)
		{
			SetCameraType(CameraType.modeSelect);
		}
	}
	void Awake()
	{
		trans=transform;
		SetCameraType(CameraType.vanilla);
	}
	
	void Update()
	{
		if(!changed)
		{
			return;
		}
			diff=trans.localPosition-target;
			// Each frame moves the camera by moveTime of the remaining gap. At 1 it lands on the
			// target in one frame; at 0.5 it halves the gap each frame.
			trans.localPosition-=diff*moveTime;	
		if(Vector3.Distance(trans.localPosition,target)<0.01f)
		{
			changed=false;
		}
	}
}
