/*
 * Keeps the screen awake, loads the menu scene asynchronously and mirrors its progress on a slider
 * each frame, hiding the slider once progress reaches 0.9.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class zagrMenuZero : MonoBehaviour
{
	public AsyncOperation sceneLoadingOperation = null;

	private float menuLoadTime = 0;

	public UISlider missionLoadingProgressBar;

	public void Start (){
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartCoroutine ("LoadLevelAsync",  "menu");

	}

	IEnumerator LoadLevelAsync(string s)
	{
		sceneLoadingOperation = Application.LoadLevelAsync (s);
		sceneLoadingOperation.allowSceneActivation = true;
		// The loop runs until progress reaches 0.9 or loading finishes, adding each frame's time
		// to menuLoadTime.
		while (!sceneLoadingOperation.isDone && sceneLoadingOperation.progress <0.9f)
		{
			menuLoadTime += Time.deltaTime;
			yield return 0;
		}
	}

	void Update ()
	{
		if (sceneLoadingOperation == null) return;
		
		if (sceneLoadingOperation.progress >= 0.9f)
		{
			missionLoadingProgressBar.sliderValue=1;
			missionLoadingProgressBar.gameObject.SetActive(false);

			
		}
		else
		{
			// Below 0.9 the slider shows raw progress; a progress of 0.45 fills it about halfway.
			missionLoadingProgressBar.sliderValue=sceneLoadingOperation.progress;
		}
	}
}
