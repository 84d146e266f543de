/*
 * Shrinks this object and every transform under it from scale 0.3 toward zero, and destroys the
 * object five seconds after Start.
 */
using UnityEngine;

public class BabyController : MonoBehaviour {

	float lerp;
	float scale;
	Transform[] babies;

	// Use this for initialization
	void Start ()
	{
		babies = GetComponentsInChildren<Transform>();
		Destroy(gameObject, 5);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// lerp rises by 0.25 a second, so the scale reaches 0 after 4 seconds; Mathf.Lerp clamps
		// past 1, which holds it at 0 until the destroy at 5 seconds.
		lerp = lerp + 0.25f * Time.deltaTime;
		scale = Mathf.Lerp(0.3f, 0, lerp);
		for (int i = 0; i < babies.Length; i++)
		{
			babies[i].localScale = new Vector3(scale, scale, scale);
		}
	}
}
