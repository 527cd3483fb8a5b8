/*
 * When a collider tagged Car enters this trigger, it plays a sound, removes the NGUII object,
 * detaches the camera and starts a timed ending that unlocks NextLevelName, shows an ad and
 * EndRoot, then destroys the car.
 */
using UnityEngine;
using System.Collections;

public class FinishEnter : MonoBehaviour
{
    private GameObject cam, tempCar;
    public GameObject EndRoot;
    public string NextLevelName;
    // Use this for initialization
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.transform.tag.Equals("Car"))
        {
            audio.Play();
            // Turning off the collider keeps the finish from firing a second time.
            transform.collider.enabled = false;

            Destroy(GameObject.FindGameObjectWithTag("NGUII"));

            cam.GetComponent<CarCameras>().target = null;
            // The coroutine waits before it reads tempCar, so the assignments below are in place
            // by then.
            StartCoroutine(EndLevel(1.0f));
			
			    // On these three levels the car is found by name instead of as the collider's
			    // parent, and is not braked.
			    if(!Application.loadedLevelName.Equals("level17")&&!Application.loadedLevelName.Equals("level24")&&!Application.loadedLevelName.Equals("level20"))
			{
            tempCar = other.transform.parent.gameObject;
            tempCar.GetComponent<MobileCarController>().brakeButton = true;
            tempCar.GetComponent<Drivetrain>().gear = 1;
			}
			else
			{
				tempCar = GameObject.Find("SVAZKA(Clone)");
			}
        }
    }

    IEnumerator EndLevel(float waitingTime)
    {
        PlayerPrefs.SetInt(NextLevelName, 1);
        yield return new WaitForSeconds(1.5f);
        
        GoogleMobileAd.ShowInterstitialAd();
        EndRoot.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        Destroy(tempCar);
    }
}
