/*
 * Tweens the game camera's field of view each frame to suit the screen shape, player count and
 * mode view. The aspect is read from this object's RectTransform. Landscape uses 60, and portrait
 * uses 81, 102 or 111 for 2, 4 or 8 players. Mode view uses 72 or 102. After GameOver, a random
 * extra of 7 to 20.1 is added. GameReady removes that extra and makes the next Update set the
 * field of view at once.
 */
using UnityEngine;
using DG.Tweening;
public class ScreenOrientationManager : MonoBehaviour
{
	ScreenOrientation myOrientation;
	Camera gameCamera;
	public Camera guiCamera;
	public bool isPortrait;
	bool currentIsPortrait;
	float fovTarget;
	int players;
	private float fovTime = 0.5f;
	public bool playerChange;
	Tween fovTween;
	public RectTransform rectTrans;
	bool lastOrientationIsPortrait;
	public static float aspect;
	bool gameOver;
	bool gameReady;
	float gameOverFovAddon = 10f;
	public float gameOverFovAddonValue = 10f;

	static ScreenOrientationManager _instance;
	public bool modeView=false;

	public static ScreenOrientationManager Instance
	{get{if(_instance==null){_instance=FindObjectOfType(typeof(ScreenOrientationManager)) as ScreenOrientationManager;}return _instance;}}
	public void GameReady()
	{
		ModeSelect(false);
		gameOver=false;
		fovTime=0.5f;
		// Takes the GameOver extra back out of the target, then zeroes it so later targets leave
		// it out.
		fovTarget-=gameOverFovAddon;
		gameOverFovAddon=0f;
		gameCamera.gameObject.transform.localEulerAngles=Vector3.zero;	
		gameReady=true;	
	}

	public void GameOver()
	{
		modeView=false;
		gameOver=true;
		fovTime=0.15f;
		// Example: an extra of 12 turns a landscape target of 60 into 72, tweened over 0.15
		// seconds scaled by timeScale. The camera is also given a random roll of about five
		// degrees either way.
		gameOverFovAddon=GRND.Range(7f,20.1f);
		fovTarget+=gameOverFovAddon;
		fovTween=gameCamera.DOFieldOfView(fovTarget,fovTime*Time.timeScale).SetEase(Ease.OutQuint);
		gameCamera.gameObject.transform.localEulerAngles=new Vector3(0f,0f,GRND.Range(-5f,5.1f));
	}
		
	public static void GameLoaded()
	{
		Screen.autorotateToLandscapeLeft=true;
		Screen.autorotateToLandscapeRight=true;
		Screen.autorotateToPortrait=true;
		Screen.autorotateToPortraitUpsideDown=true;
		Screen.orientation=ScreenOrientation.AutoRotation;
	}
	void Awake()
	{
		rectTrans=GetComponent<RectTransform>();
	}
	void Start()
	{
		gameCamera=ScenesManager.Instance.GameCamera.GetComponent<Camera>();		
	}
	public void ModeSelect(bool which)
	{
		if(which==true)
		{
			modeView=true;
			playerChange=true;
		}
		else
		{
			modeView=false;
			playerChange=true;
		}
	}
	void Update()
	{
		if(!modeView)
		{
			if(Persistence.LASTELECTEDPLAYERNUMBER>0)
			{
				if(players!=Persistence.LASTELECTEDPLAYERNUMBER)
				{
					players=Persistence.LASTELECTEDPLAYERNUMBER;
					playerChange=true;
				}
			}
			else
			{
				// With no player count stored yet, the target is 111 plus any GameOver extra.
				fovTarget=111f;
				fovTarget+=gameOverFovAddon;
			}
		}
		// Width over height above 1 counts as landscape, so a square screen counts as portrait.
		aspect=rectTrans.rect.width/rectTrans.rect.height;
		if(aspect>1f)
		{
			currentIsPortrait=false;
			// Re-targets only on an orientation change, a player-count change or in mode view.
			// Mode view therefore starts a new tween every frame.
			if(isPortrait || playerChange || modeView)
			{
				
				playerChange=false;
				fovTarget=60f;
				fovTarget+=gameOverFovAddon;
				if(modeView)
				{
					fovTarget=72f;
				}
				fovTween=gameCamera.DOFieldOfView(fovTarget,fovTime).SetEase(Ease.OutExpo);
				isPortrait=false;
			}
		}
		else
		{
			currentIsPortrait=true;
			if(!isPortrait || playerChange || modeView)
			{
				playerChange=false;
				if(Persistence.LASTELECTEDPLAYERNUMBER==2){fovTarget=81f;}
				if(Persistence.LASTELECTEDPLAYERNUMBER==4){fovTarget=102f;}
				if(Persistence.LASTELECTEDPLAYERNUMBER==8){fovTarget=111f;}	
				fovTarget+=gameOverFovAddon;
				if(modeView)
				{
					fovTarget=102f;
				}		
				fovTween=gameCamera.DOFieldOfView(fovTarget,fovTime).SetEase(Ease.OutExpo);
				isPortrait=true;
			}
		}
		// An orientation flip sets playerChange, so the next frame re-targets once more.
		if(lastOrientationIsPortrait!=isPortrait)
		{
			playerChange=true;
		}
		lastOrientationIsPortrait=isPortrait;
		// The first Update after GameReady jumps the camera straight to the target.
		if(gameReady)
		{
			gameReady=false;
			gameCamera.fov=fovTarget;
		}
	}
}
