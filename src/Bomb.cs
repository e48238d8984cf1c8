/*
 * Drives a spinning, drifting object that fires clones of StartBullet every 2 seconds. Start runs
 * three coroutines: Move shifts it along its own axes by moveStep, MoveRandom re-rolls the TurnA
 * and TurnB signs every 3 seconds, and Fire spawns bullets without end. Update spins it through
 * MoveAndChange. Any trigger contact clears NeedChange, which stops the spin and ends both
 * movement loops, and a Player-tagged contact also parents it to trans.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {
	public GameObject StartBullet;
	private GameObject startbullet;
	public bool NeedChange=true;
	public float TurnA=1;
	public float TurnB=1;
	// Use this for initialization
	void Start () {
		StartCoroutine (Move());
		StartCoroutine (MoveRandom());
		StartCoroutine (Fire());
	
	}
	public Transform trans;
	private Quaternion direct;
	private float moveStep;
	private float turnPhase;
	// Update is called once per frame
	void Update () {
		if (NeedChange) {
			MoveAndChange();
		}
	
	}

	public IEnumerator Move(){

		while (NeedChange) {
			this.transform.Translate(UnityEngine.Vector3.up * moveStep * TurnA,Space.Self);
			this.transform.Translate(UnityEngine.Vector3.right * moveStep * TurnB,Space.Self);
			yield return new UnityEngine.WaitForSeconds (0.00001f);
		}

	}
	public IEnumerator MoveRandom(){
		while (NeedChange) {
			// Integer Range excludes its maximum, so each roll is -1 or 0, a coin flip between a
			// sign of 1 and -1.
			float rollA=UnityEngine.Random.Range(-1,1);
			float rollB=UnityEngine.Random.Range(-1,1);
			if(rollA<0)
			{
				TurnA=1;
			}else
			{
				TurnA=-1;
			}
			if(rollB<0)
			{
				TurnB=1;
			}else
			{
				TurnB=-1;
			}
			yield return new WaitForSeconds (3f);
		}
	}
	public void MoveAndChange(){
		direct = Quaternion.Euler (0, 0, 1000 * turnPhase);
		if(moveStep>0.1)
		{
			moveStep=0;
		}
			moveStep += 0.001f;
			turnPhase += 0.001f;
		this.transform.rotation = direct;
	}
	public void BeChiled(){
			this.transform.parent = trans;

	}
	void OnTriggerEnter2D(Collider2D collision){
		NeedChange = false;
		if (collision.GetComponent<Collider2D>().tag=="Player") {
			BeChiled();
		}
	}
	public IEnumerator Fire(){
		while (true) {
			startbullet= Instantiate (StartBullet, this.transform.position, Quaternion.Euler (this.transform.eulerAngles));
			yield return new WaitForSeconds (2f);
		}
	}
}
