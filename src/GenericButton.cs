using UnityEngine;

//Generic button works with a gameobject that has a collider attached
//Will send the function "ButtonClick" to the gameobject it is attached to
//Optionally can send arguments via the ButtonClick / functionToCall messages
//Optionally it can send messages via ButtonClick as well

public class GenericButton : MonoBehaviour
{
	private	bool			fingerDown;		// Mouse and touch control (one shot only)

	public string		receiverGameObject;			// Which gameobject to call - needed if it other than [THIS]
	public string 		functionToCall;				// Which function to call in receiver game object
	private string 		myName;						// The name of this gameobject

	private int			myID;						// The ID of this gameobject

	public string 		arguments;					// The arguments to send with the function calll above

	private LayerMask 	layerMask;					// Layer for touch
	private Ray 		ray;						// Used for touch collider detection
	private RaycastHit 	rayHitInfo;					// Used for touch collider detection

	//Extra:
	public Camera		cam;						// The camera to use

	public int			useLayerMask = 5;			// Which layer to use

	public bool 		activeButton;				// Used to set button active (will work with the collider)

	private Transform[] allObjects;					// Used to handle all Transforms

	//Audio
	private bool useAudio = true;					// Use sound when clicked
	public string buttonSound = string.Empty;		// Default sound for a button tap event

	//Setters:
	public void SetButton(bool myMode)					// Rewrite for the GuiButtonHandler
	{
		activeButton = myMode;
	}						

	private void Awake()								// Start when enabled
	{					
		// Turns the layer index into a bit mask for Physics.Raycast; the default index 5 gives 1
		// << 5 = 32, so only colliders on that layer are hit.
		layerMask = 1 << useLayerMask;					// Set physics layer for button tap
		myName = gameObject.name;

	}
	
	private void Update()								// Update is called once per frame
	{													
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
				// Only a hit on this object's own collider counts, compared by instance ID, so a
				// button behind another collider on the same layer never fires.
				if (Physics.Raycast(ray, out rayHitInfo, 3000f, layerMask) && rayHitInfo.collider.gameObject.GetInstanceID() == gameObject.GetInstanceID() ) {	 			
					// fingerDown keeps a held finger from firing again every frame; it is cleared
					// only once no touch at all is on screen.
					if(!fingerDown){
						fingerDown = true;

						gameObject.SendMessage("ButtonClick", SendMessageOptions.DontRequireReceiver);		//Message on Gameobject only
						
						if(receiverGameObject == string.Empty){
							// This touch call has no DontRequireReceiver, unlike the mouse path,
							// so Unity logs an error when nothing handles functionToCall.
							gameObject.BroadcastMessage(functionToCall, arguments);						//Will work on each component
						}
						else{
							// GameObject.Find returns null when no active object has that name,
							// and this line then throws.
							GameObject.Find(receiverGameObject).BroadcastMessage(functionToCall, arguments);	//Will only work on the [THIS] GO
						}
					
					
					}
					else{
						fingerDown = true;
					}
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
			if (Physics.Raycast(ray, out rayHitInfo, 3000f, layerMask) && rayHitInfo.collider.gameObject.GetInstanceID() == gameObject.GetInstanceID() ) {	
			
				gameObject.SendMessage("ButtonClick", SendMessageOptions.DontRequireReceiver);		//Message on Gameobject only
			
				if(receiverGameObject == string.Empty){
					gameObject.BroadcastMessage(functionToCall, arguments, SendMessageOptions.DontRequireReceiver);						//Will work on each component //throws an error when it doesn't exsist - SendMessageOptions.DontRequireReceiver is used as a workaround for using a genericbutton with both gameobjects
				}
				else{
					GameObject.Find(receiverGameObject).BroadcastMessage(functionToCall, arguments, SendMessageOptions.DontRequireReceiver);	//Will only work on the [THIS] GO
				}
					
				return;
			}
		}
		
		return;
	}
}
