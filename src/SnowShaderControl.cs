/*
 * Each enable sets the material's _SliceAmount to 1, then Update feeds it elapsed time remapped
 * from 0..maxWait onto 1..0 and clamped to 0..1, until maxWait passes and counter drops back to
 * its idle value -1.
 */
using UnityEngine;

public class SnowShaderControl : MonoBehaviour
{
	Material snowShader;
	float snowVal;
	float counter = -1;

	public float maxWait = 3f;
	
	void Awake(){
		snowShader = GetComponent<Renderer>().material;
	}

	public void StartWeatherFX(){

	}

	void OnEnable(){
		snowShader.SetFloat("_SliceAmount", 1);	
		counter = 0;
	}

	void Update () {
		if(counter == -1){
			return;
		}

		counter += Time.deltaTime;

		snowVal = MathHelp.Remap(counter, 0, maxWait, 1, 0);
		if(snowVal > 1){
			snowVal = 1;
		}
		if(snowVal <0){
			snowVal = 0;
		}

		snowShader.SetFloat("_SliceAmount", snowVal);

		if(counter >= maxWait){
			counter = -1;
		}
	}
}
