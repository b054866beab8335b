using UnityEngine;

using UnityEngine.UI;

public class GuiPressedStateButtonHelper : MonoBehaviour {
	
	Button button;
	Shadow shadow;
	Image imageComp;
	Sprite swapImage;
	Sprite sourceImage;
	
	//Overhere - some generic thing to have a button which is only pressed while held down.
	void Awake (){
		// Needs MaterialProvider ready before this Awake, and Button, Shadow and Image on the same
		// object.
		swapImage = MaterialProvider.Instance.pressedState;
		button = GetComponent<Button>();
		shadow = GetComponent<Shadow>();
		imageComp = GetComponent<Image>();
		sourceImage = imageComp.sprite;
	}

	/// <summary>
	/// Each enable shows the released look, so a button hidden while held does not come back
	/// looking pressed.
	/// </summary>
	void OnEnable(){
		button.GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,1.0f);
		imageComp.sprite = sourceImage;
		shadow.enabled = false;
	}
	
	public void SetPressedMode(bool mode){													//Used on buttons which are continues in nature, like shoot or ther controls during a movement
		
		if(mode){
			// Tints to 85 percent grey, swaps in the pressed sprite and adds the shadow; false
			// undoes all three.
			button.GetComponent<Image>().color = new Color (0.85f,0.85f,0.85f,1.0f);;
			imageComp.sprite = swapImage;
			shadow.enabled = true;
			
		}
		else{
			button.GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,1.0f);;
			imageComp.sprite = sourceImage;
			shadow.enabled = false;
		}
		
	}

}
