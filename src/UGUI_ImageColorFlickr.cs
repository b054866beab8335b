/*
 * Flashes the colour of a TextMeshPro text, UI Image or SpriteRenderer on the same object between
 * two colours, switching once each time `wait` seconds have built up. Awake caches whichever of
 * those components exist and records the starting colour. Update picks the colour pair from
 * cycleType and alternates between them using the blink counter. ShowColor writes to the component
 * that cycleMode selects. StopFlickr halts the cycle and restores the recorded colour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UGUI_ImageColorFlickr : MonoBehaviour
{	
	private Color a;
	private Color b;
	
	public enum Mode
	{
		sprite,text,spriteRenderer
	}
	
	public Mode cycleMode;

	public enum CycleType
	{
		blink, twoColors, random, randomBlink
	}

	public CycleType cycleType;


	private Color initialColor;
	public Color firstColor = new Color(1,1,1,1);
	public Color secondColor = new Color(0,0,0,0);
	
	public Color transparentColor = new Color(0,0,0,0);
	public float wait;
	private int blink;
	private float waitCounter;

	private TMP_Text tm;
	private UnityEngine.UI.Image image;
	private SpriteRenderer spriteRenderer;

	public bool doCycle =  true;
	
	private void Awake()
	{
		tm = GetComponent<TMP_Text>();
		image = GetComponent<UnityEngine.UI.Image>();
		spriteRenderer = GetComponent<SpriteRenderer> ();

		SetStartColor ();
	}

	public void StartFlickr(){
		doCycle = true;
	}

	public void StopFlickr(){
		doCycle = false;
		ShowColor(initialColor);
	}

	public void ForceInitialColor(Color32 col){
		initialColor = col;
	}

	/// <summary>
	/// The checks run in order, so if several components are present the last one found wins: the
	/// SpriteRenderer colour over the Image colour over the text colour.
	/// </summary>
	public void SetStartColor(){
		if(tm != null){
			initialColor = tm.color;
		}
		if(image != null){
			initialColor = image.color;
		}
		if(spriteRenderer != null){
			initialColor = spriteRenderer.color;
		}
	}
	
	private void Update ()
	{
		if (!doCycle) {
			return;
		}

		if (Time.timeScale == 0) {
			return;
		}
		
		// A negative wait turns the effect off; a wait of zero switches colour on every frame.
		if (wait < 0) {
			return;
		}

		waitCounter += Time.deltaTime;

		// The remainder is kept instead of being set to zero, so timing does not drift. For
		// example, with wait 0.5, timeScale 1 and a counter of 0.52, one switch happens and 0.02
		// carries over.
		if (waitCounter >= wait * Time.timeScale) {
			waitCounter = waitCounter - wait * Time.timeScale;
		} else {
			return;
		}

		switch (cycleType) {

			case CycleType.blink:
				a = initialColor;
				b = transparentColor;
				break;

			case CycleType.twoColors:
				a = firstColor;
				b = secondColor;
				break;

			// Both colours are rolled again on every switch, so each switch shows a new random
			// opaque colour.
			case CycleType.random:
				a = new Color (GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), 1);
				b = new Color (GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), 1);
				break;

			case CycleType.randomBlink:
				a = new Color (GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), GRND.Range (0f, 1.01f), 1);
				b = transparentColor;
				break;

			default:
				return;
		}

		// The counter starts at zero and is incremented first, so the first switch shows b, which
		// is transparentColor in the blink modes.
		blink++;

		// Even counts show a, odd counts show b.
		ShowColor(blink % 2 == 0 ? a : b);
	}

	/// <summary>
	/// Sets the colour on the component of the chosen mode, which must exist or this throws.
	/// </summary>
	private void ShowColor(Color color)
	{
		if (cycleMode == Mode.sprite) {
			image.color = color;
		} else if (cycleMode == Mode.text) {
			tm.color = color;
		} else if (cycleMode == Mode.spriteRenderer) {
			spriteRenderer.color = color;
		}
	}
}
