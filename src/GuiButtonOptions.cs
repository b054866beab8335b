using UnityEngine;
using TMPro;

public class GuiButtonOptions : MonoBehaviour {

	public string receiverGameObject;			// Which gameobject to call - needed if it other than [THIS]
	public string functionToCall;				// Which function to call in receiver game object
	public Transform scaleButton;				//the button itself taht we can then scale up and down
	public bool touchInput;						//called when the button is clicked - an actual touch
	public TextMeshPro textMesh;				//The to be updated text

	bool isPressed = false;						// if the button is pressed
	public Material sourceMat;
	public DirtyOptionsButtonManager.Options option;
	public Transform plate;
	bool inActive;
	public DirtyOptionsButtonManager.Options deactivateIf;

	void Awake(){
		if(plate != null){
			// Renderer.material gives this renderer its own material instance; keeping it lets
			// SetInactive swap back after showing the inactive material.
			sourceMat = plate.GetComponent<Renderer>().material;
		}
		// FindChild is an older name for Transform.Find; it needs a child named "text" and throws
		// without one.
		textMesh = transform.FindChild("text").GetComponent<TextMeshPro>();

		// Starts unpressed; OnEnable, which runs after Awake, then applies the stored option
		// value.
		SetButton(false);

	}

	public void DeactivateIf(DirtyOptionsButtonManager.Options type){
		if(type == option){
			SetInactive(true);
		}
	}

	public void SetInactive(bool mode){
		inActive = mode;
		if(plate == null){
			return;
		}
		if(inActive){
			plate.GetComponent<Renderer>().material = MaterialProvider.Instance.avatarAtlas;
		}
		else{
			plate.GetComponent<Renderer>().material = sourceMat;
		}
		
	}

	/// <summary>
	/// Triggered by the manager's broadcast after any toggle, so a button that depends on another
	/// option greys out while that option is off.
	/// </summary>
	public void UpdateButtons(){
		if(deactivateIf != DirtyOptionsButtonManager.Options.none){
			//check if deactivation option is the relevant option to check
			if(!DirtyOptionsButtonManager.GetBool(deactivateIf)){
				//option toggle is false
				SetInactive(true);
				SetButton(false);
			}
			else{
				SetInactive(false);
				// Calls OnEnable directly to reapply the stored option value once the button is
				// usable again.
				OnEnable();
			}
		}
	}

	void OnEnable(){
		//Update button state from Options manager
		if(plate != null && sourceMat == null){
			sourceMat = plate.GetComponent<Renderer>().material;
		}
		SetButton(DirtyOptionsButtonManager.GetBool(option));
	}

	public void ButtonClick(){
		if(inActive){
			return;
		}

		DirtyOptionsButtonManager.ToggleOptions(option);
		SetButton(DirtyOptionsButtonManager.GetBool(option));
		// Refreshes every options button under the manager so dependent buttons catch up straight
		// away.
		DirtyOptionsButtonManager.Instance.gameObject.BroadcastMessage("UpdateButtons", SendMessageOptions.DontRequireReceiver);
	}

	void Update(){
	}

	void ToggleButton(){
				SetButton(!isPressed);
	}

	void SetButton(bool mode){
		isPressed = mode;
		// Inactive buttons always show the raised scale, even if their option is on.
		if(!mode || inActive){
			SetInactive(inActive);
			scaleButton.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
		}else{	
			SetInactive(inActive);
			// Flattening z to 0.1 is what shows the pressed, on state.
			scaleButton.localScale = new Vector3(1.0f, 1.0f, 0.1f);
		}
	}

}
