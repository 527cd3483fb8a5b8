/*
 * Runs a start-light countdown. The gas slider, its two images and UprSliderGas stay disabled
 * until coroutine S has stepped the light sprite through three fill levels, each with a sound. The
 * controls then unlock, and T counts the timer label down once a second until it sends EndTimer to
 * FINISH19.
 */
using UnityEngine;
using System.Collections;


public class lev19svetofor : MonoBehaviour
{
	public GameObject gazButton;
	public GameObject gazButtonImage;
	public GameObject gazButtonImage2;
	public GameObject svetofor;
	public UILabel timer;
	public int seconds;
	private float secondLightDelay;
	private float thirdLightDelay;

	void Awake(){
		gazButton.GetComponent<UISlider>().enabled=false;
		gazButtonImage.SetActive(false);
		gazButtonImage2.SetActive(false);
		gazButton.GetComponent<UprSliderGas>().enabled=false;
		svetofor.GetComponent<UISprite>().fillAmount=0;
	}

	void Start () {
		// Both gaps are random floats from 1 to 2 seconds, picked once, so each run's light timing
		// differs.
		secondLightDelay = Random.Range(1f, 2f); 
		thirdLightDelay= Random.Range(1f, 2f); 
			StartCoroutine("S");
	}
	
	void T (){
		seconds--;
		
		// The count drops first, so at 10 to 5 the label turns yellow and at 4 to 0 it turns red.
		if (seconds<5){
			timer.color=Color.red;
		} else if (seconds<11){
			timer.color=Color.yellow;
		}

		if (seconds<1){
			seconds=0;
			GameObject.Find("FINISH19").SendMessage("EndTimer");
			CancelInvoke();
		}
		// The colon is a literal between digit pairs, so 7 shows as 00:07 and 125 as 01:25.
		timer.text = seconds.ToString("00:00"); 
	}
	
	IEnumerator S(){
		yield return new WaitForSeconds(1.5f);
		audio.Play(); 
		svetofor.GetComponent<UISprite>().fillAmount=0.382f;
		yield return new WaitForSeconds(secondLightDelay);
		audio.Play(); 
		svetofor.GetComponent<UISprite>().fillAmount=0.673f;
		yield return new WaitForSeconds(thirdLightDelay);
		audio.Play(); 
		svetofor.GetComponent<UISprite>().fillAmount=1;
		gazButton.GetComponent<UISlider>().enabled=true;
		gazButtonImage.SetActive(true);
		gazButtonImage2.SetActive(true);
		gazButton.GetComponent<UprSliderGas>().enabled=true;
		// T first runs one second later, then every second, until its own CancelInvoke stops it.
		InvokeRepeating("T",1,1);

		// After unlock, the light blinks off and on with shrinking pauses and ends dark.
		yield return new WaitForSeconds(1);
		svetofor.GetComponent<UISprite>().fillAmount=0;

		yield return new WaitForSeconds(0.5f);
		svetofor.GetComponent<UISprite>().fillAmount=1;
		yield return new WaitForSeconds(0.3f);
		svetofor.GetComponent<UISprite>().fillAmount=0;
		yield return new WaitForSeconds(0.2f);
		svetofor.GetComponent<UISprite>().fillAmount=1;
		yield return new WaitForSeconds(0.1f);
		svetofor.GetComponent<UISprite>().fillAmount=0;

	}
}
