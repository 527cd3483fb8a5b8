/*
 * Once Time.time passes nextSpawnTime, it vibrates the device if the VIBRO preference is 1, starts
 * a camera shake and spawns SpawnPrefab at the first five Spawnn points, then schedules the next
 * round.
 */
using UnityEngine;
using System.Collections;
using ThinksquirrelSoftware.Utilities;

public class spawnR51 : MonoBehaviour {
	
	CameraShake shake;
	
	public Transform SpawnPrefab;
	public Transform[] Spawnn;
	
	private float nextSpawnTime = 3;
	private float spawnRate=5.5f;
	
	private bool shakeGUI;
	private bool shake1;
	private bool shake2;
	private bool multiShake;
	
	void Start (){
		shake=CameraShake.instance;
	}
	
	void Update () {
		
		if (nextSpawnTime < Time.time){
			Spawn ();
			// The next time uses the previous spawnRate, so the first gap is 5.5 seconds and later
			// gaps are 5 to 7.
			nextSpawnTime=Time.time+spawnRate;
			spawnRate=Random.Range(5f,7f);
			spawnRate=Mathf.Clamp(spawnRate,5,7);
		}
		
	}
	
	void Spawn (){
		
		if (PlayerPrefs.GetInt("VIBRO")==1){
			Handheld.Vibrate();
		}
		
		Bumpy();
		
		// Spawnn must hold at least five points, or indexing fails.
		Instantiate(SpawnPrefab,Spawnn[0].position,Quaternion.identity);
		Instantiate(SpawnPrefab,Spawnn[1].position,Quaternion.identity);
		Instantiate(SpawnPrefab,Spawnn[2].position,Quaternion.identity);
		Instantiate(SpawnPrefab,Spawnn[3].position,Quaternion.identity);
		Instantiate(SpawnPrefab,Spawnn[4].position,Quaternion.identity);
	}
	
	void Bumpy() { StartCoroutine(DoBumpy()); }
	
	IEnumerator DoBumpy(){
		
		// Forty light shakes 0.1 seconds apart last about four seconds, followed by one stronger
		// final shake.
		for (int i=0;i<40;i++) {
			CameraShake.Shake(3, Vector3.one, Vector3.one, 0.02f, 20f , 0f, 1f, false, null);
			yield return new WaitForSeconds(0.1f);
		}
		
		CameraShake.Shake(3, Vector3.one, Vector3.one, 0.02f, 50f, 0f, 1f, true, () => { multiShake = false; });
		
	}

}
