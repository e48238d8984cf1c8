using UnityEngine;
using System.Collections;

public class AutoFire : MonoBehaviour {
	public GameObject StartBullet;
	private GameObject startbullet;

	// Use this for initialization
	void Start () {
		StartCoroutine (Fire());
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Spawns the first bullet immediately, then one every 3 seconds, copying this object's
	/// position and rotation.
	/// </summary>
	public IEnumerator Fire(){
		while (true) {
			startbullet= Instantiate (StartBullet, this.transform.position, Quaternion.Euler (this.transform.eulerAngles));
			yield return new WaitForSeconds (3f);
		}
	}
}
