/*
 * Turns touches and left-mouse presses into per-player input held in static arrays of 8 slots.
 * Each game-scene frame, Update rolls the last positions into lastScreenTouchPos and clears the
 * flags, then every pointer is raycast against layer-27 colliders. A hit counts only if no UI
 * graphic lies at that point, and the collider's tag, parsed as an int, picks the player slot.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class TouchRaycastManager : MonoBehaviour {

	public Camera checkCamera;
	public Camera guiCheckCamera;

	//input
	public static bool[] isTouching = new bool[8];
	public static Vector2[] screenTouchPos = new Vector2[8];
	public static Vector2[] lastScreenTouchPos = new Vector2[8];
	public static Vector2[] swipeDirection = new Vector2[8];
	public static bool[] justDragged = new bool[8];

	Vector2 swipeDir;

	private float dragThreshold = 15f;
	/// <summary>
	/// Only colliders on layer 27 are hit.
	/// </summary>
	private LayerMask layerMask = 1 << 27;
	private LayerMask guilayerMask = 1 << 5;
	private Ray ray = new Ray();
	private RaycastHit rayHitInfo = new RaycastHit();

	//for check on GUI elements
	private PointerEventData ped = new PointerEventData(null);
	private List<RaycastResult> results;
	private GraphicRaycaster gr;
	int touchedPlayer = 0;


	Vector2 lastPos;

	void Awake(){
		gr = ScreenOrientationManager.Instance.gameObject.GetComponent<GraphicRaycaster>();
	}

	void CheckTouches(){
		
		foreach(Touch finger in Input.touches){
			PosCheck(finger.position);
		}
	}

	void CheckMouseTouch(){
		if(Input.GetMouseButton(0)){
			PosCheck(Input.mousePosition);
		}
	}


	void PosCheck(Vector2 pos){
		ray = checkCamera.ScreenPointToRay(pos);
		rayHitInfo = new RaycastHit();
		if(Physics.Raycast(ray, out rayHitInfo, 3000, layerMask)){


			ped =  new PointerEventData(null);
			ped.position = pos;

			results =  new List<RaycastResult>();
			gr.Raycast(ped, results);

			// Any UI element under the pointer blocks the touch for players.
			if(results.Count>0){
				return;
			}


			// The tag must be an integer 0..7, else parsing throws or the index is out of range.
			touchedPlayer = int.Parse(rayHitInfo.collider.tag);
			// Only the first pointer to hit a player's collider in a frame is recorded.
			if(!isTouching[touchedPlayer]){
				isTouching[touchedPlayer] = true;
				screenTouchPos[touchedPlayer] = pos;

				// A nonzero last position means the slot was touched last frame, since Update
				// zeroes it otherwise; a pointer exactly at screen (0,0) looks untouched.
				if(lastScreenTouchPos[touchedPlayer].magnitude != 0){

					// x is zeroed on both points so only vertical movement counts. Example: last
					// (100,200), now (300,220) gives (0,20), length 20 > 15, a drag.
					pos.x = 0;

					lastPos = lastScreenTouchPos[touchedPlayer];
					lastPos.x = 0;
					swipeDir = pos - lastPos;

					if(swipeDir.magnitude > dragThreshold){
						justDragged[touchedPlayer] = true;
						swipeDirection[touchedPlayer] = swipeDir;
					}
					
				}else{
					justDragged[touchedPlayer] = false;
				}
				
			}
		}
	}

	void Update () {
		if(ScenesManager.Instance.currentScene != ScenesManager.GScenes.game){
			return;
		}

		// Clearing first means the flags describe only this frame's pointers.
		for(int i = 0; i<8; i++){
			if(!isTouching[i]){
				swipeDirection[i] = Vector3.zero;
				lastScreenTouchPos[i] = Vector3.zero;
			}else{
				lastScreenTouchPos[i] = screenTouchPos[i];
			}
			

			justDragged[i] = false;

			isTouching[i] = false;
			screenTouchPos[i] = Vector3.zero;
		}
		


		if(Input.touches.Length > 0){
			CheckTouches();
		}

		// Runs every frame alongside touches; if Unity simulates the mouse from a touch, the
		// repeat is ignored because the slot is already set.
		CheckMouseTouch();

	}

}
