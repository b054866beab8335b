using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

//Generic button works with a gameobject that has a collider attached.
//Optionally can send arguments via the functionToCall message

public class GenericButtonHidable : MonoBehaviour
{
	private Vector3 startScale;
	private Tween tween;

	private	bool			fingerDown;		// Mouse and touch control (one shot only)

	/// <summary>
	/// Turns the scale punch on or off; the click sound in DoTween plays either way.
	/// </summary>
	public bool 		doClickTween = true;		// Only if we are not using the new UI with animation, add a simple scale-tween to simulate a click
	public string		receiverGameObject;			// Which gameobject to call - needed if it other than [THIS]
	public string 		functionToCall;				// Which function to call in receiver game object
	private string 		myName;						// The name of this gameobject

	public string 		arguments;					// The arguments to send with the function calll above

	//"Animator" stuff which may not be necessary to edit:
	private Ease		easeing = Ease.OutElastic;	// < fx the easing

	public string		group;						// If empty we'll use all objects effected, else only objects belonging to the group

	private Ray 		ray;						// Used for touch collider detection
	private RaycastHit 	rayHitInfo;					// Used for touch collider detection
	private Camera		cam;						// The camera to use

	//The actual button gameobject
	private GameObject button;						// Used when we are using more complicated prefabs for buttons

	//Animate the pane on click
	public float duration = 0.2f;			// How fast the sprite should scale up and down
	private float scaleFactor = 1.3f;		// Scale the gameObject to this factor when pressed
	public bool doScale = true;				// Should we do the scale effect as well?

	//Toggle between two sprites
	public int toggleSpriteMode;																// 0 = off, 1 = on
	public bool toggleSprites;																	// If we should toggle at all

	//Quickfix to swap the camera
	private string cameraToUse = "NewGUI";					// Which camera to search for

	private int 	useLayerMask = 5;		// Which layer to use
	/// <summary>
	/// Overwritten in Awake from useLayerMask; 32 is the same mask as 1 &lt;&lt; 5.
	/// </summary>
	private LayerMask layerMask = 32;		// Layer for button tap
	
	private Transform[] allObjects;					// Used to handle all Transforms
	
	//Helpers
	private bool activeButton = true;				// Used to set button active (will work with the collider)

	//Animate Pane Start
	private SpriteRenderer spriteRend;

	//Audio
	private bool useAudio = true;					// Use sound when clicked
	public string buttonSound = string.Empty;		// Default sound for a button tap event

	public List<Sprite> buttonSprites = new List<Sprite>();

	//Toggle between to sprites function:
	public void ToggleSprite(){					// Toggle between the two available sprites - buttons with 2 states are supported (used on/off buttons like music)

		if(toggleSprites){

			
			if(toggleSpriteMode == 0){
				toggleSpriteMode = 1;
				spriteRend.sprite = buttonSprites[toggleSpriteMode];	// Swap sprite
			}
			else if(toggleSpriteMode == 1){
				toggleSpriteMode = 0;
				spriteRend.sprite = buttonSprites[toggleSpriteMode];	// Swap sprite			
			}



		}
	}

	/// <summary>
	/// Looks up the child and renderer lazily, since this can be called before Awake has run.
	/// </summary>
	public void SetSprite(int spriteNum){						// Used to set a specific sprite
		if(spriteNum != toggleSpriteMode){
			toggleSpriteMode = spriteNum;			// toggle	
			if(button == null){
				button = transform.Find("BUTTON").gameObject;
			}
			if(spriteRend == null){
					spriteRend = button.GetComponent<SpriteRenderer>();
			}
			spriteRend.sprite = buttonSprites[toggleSpriteMode];	// Swap sprite
		}
	}

	//Setters:
	public void SetButton(bool myMode){						// Rewrite for the GuiButtonHandler		
		activeButton = myMode;		
		button.SetActive(myMode);
		BroadcastMessage("SetRenderers", myMode, SendMessageOptions.DontRequireReceiver); // Used to manage additional renderers in the gameobject 
		BroadcastMessage("SetPositioning", myMode, SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetGroup(string whichGroup){
		// Always false, so only an exact name match with group turns the button on.
		bool groupIsArray = false;
		
		if(whichGroup == group || groupIsArray){
			SetButton(true);
		}
		else{
			SetButton(false);
		}
	}

	private void Awake(){								// Start when enabled
		startScale = transform.localScale;
		button = transform.Find("BUTTON").gameObject;

		//Setup sprites
		spriteRend = button.GetComponent<SpriteRenderer>();
		// Puts the sprite already on the renderer at index 0, which moves every inspector sprite
		// up by one; index 1 is the first inspector sprite and the other state.
		buttonSprites.Insert(0, spriteRend.sprite);		//Always init to first sprite = toggleSpriteMode 0 - set stateSprites = 0 to show the release state on startup

		layerMask = 1 << useLayerMask;					// Set physics layer for button tap

		//Quickfix to fetch the correct camera.
		fingerDown = true;
		// Throws if no active object named by cameraToUse exists or it has no Camera.
		cam = GameObject.Find(cameraToUse).GetComponent<Camera>();

		spriteRend.sprite = buttonSprites[toggleSpriteMode];
	}

	void DoTween(){
		
		if(doClickTween){
			//Kill previous tween
			if(tween != null && tween.IsActive()){
				tween.Kill();
			}


			//Scale animation - if enabled
			if(doScale){
				// Jumps to the enlarged scale and eases back to startScale; with 1.3 and 0.2 a
				// 1-unit button snaps to 1.3 and returns in 0.2 seconds.
				transform.localScale = startScale*scaleFactor;
				tween = transform.DOScale(startScale, duration);
			}
		}

		//Add the button sound, this is a quickfix solution to allow for easy testing
		if(useAudio){						//Add empty string in inspector to surpress
			// An empty buttonSound is replaced once with the default and kept from then on.
			if(buttonSound == string.Empty){
				buttonSound = "keyShort";
			}
			SoundManager.Instance.BeatPlay(buttonSound, 0f);
		}


	}

	private void Update(){								// Update is called once per frame
		if(!activeButton)				return;

		GetInput();

		return;
	}
	
	private void GetInput(){

		//Mouse and touch detection
		if(!cam.enabled)					return;

		//Touch detection
		if(Control.TOUCHDEVICE){
			for (int i = 0; i <= Input.touchCount - 1; i++) {
				ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
				rayHitInfo = new RaycastHit();
				// Hits are tested against the BUTTON child's collider, not this object's.
				if (Physics.Raycast(ray, out rayHitInfo, 3000f, layerMask) && rayHitInfo.collider.gameObject.GetInstanceID() == button.GetInstanceID() ) {	 			
					if(!fingerDown){
						DoTween();
						fingerDown = true;
						if(receiverGameObject == string.Empty){
							ToggleSprite();
							gameObject.BroadcastMessage(functionToCall, arguments);						//Will work on each component
						}
						else{
							ToggleSprite();
							GameObject.Find(receiverGameObject).BroadcastMessage(functionToCall, arguments, SendMessageOptions.DontRequireReceiver);	//Will only work on the [THIS] GO
						}
					
					}
					// Set whether or not this frame fired, so a held touch stays latched until all
					// fingers lift.
					fingerDown = true;
					return;
				}
			}

			//If we have no fingerdown, this will reset it
			if(Input.touchCount == 0){
				fingerDown = false;
			}
		}

		//Mouse click
		if (Input.GetMouseButtonDown(0)){
			
			ray = cam.ScreenPointToRay(Input.mousePosition);
			rayHitInfo = new RaycastHit();
			if (Physics.Raycast(ray, out rayHitInfo, 3000f, layerMask) && rayHitInfo.collider.gameObject.GetInstanceID() == button.GetInstanceID() ) {	
				DoTween();
				if(receiverGameObject == string.Empty){
					// The sprite flips before the message is sent, so a receiver reading the state
					// sees the new sprite.
					ToggleSprite();
					gameObject.BroadcastMessage(functionToCall, arguments, SendMessageOptions.DontRequireReceiver);						//Will work on each component
				}
				else{
					ToggleSprite();
					GameObject.Find(receiverGameObject).BroadcastMessage(functionToCall, arguments, SendMessageOptions.DontRequireReceiver);	//Will only work on the [THIS] GO
				}
				
				return;
			}
		}
		
		return;
	}
}
