/*
 * Breaks a child piece off the player once the parent's CubeInfo HP reaches zero. NoHealth runs
 * once: it detaches the piece, enables its collider, gives it a spinning Rigidbody without gravity
 * and a cyan trail, and schedules its destruction after seven seconds. From then on, Update
 * shrinks it from scale 0.3 toward zero over four seconds and fades its colour to zero over two.
 */
using UnityEngine;

public class PlayerChildren : MonoBehaviour {
    private CubeInfo parentScript;
    private GameObject parent;
    private Rigidbody CubeRigid;
    private BoxCollider Col;
    private float scale;
    private float lerp;
    private float colorLerp;

    private bool activated = true;
    private float Drag = 0.5f;

    // Use this for initialization
    void Start() {
        parentScript = gameObject.GetComponentInParent<CubeInfo>();
        Col = gameObject.GetComponent<BoxCollider>();
        // The collider stays off while the piece is attached; NoHealth turns it on.
        Col.enabled = false;
    }

    // Update is called once per frame
    void Update() {
        // activated makes NoHealth run only on the first frame with HP at zero or below.
        if (parentScript.HP <= 0 && activated) {
            NoHealth();
        }

        if (parentScript.HP <= 0) {
            lerp += 0.25f * Time.deltaTime;
            // lerp grows by 0.25 per second, so after two seconds it is 0.5 and the scale is 0.15.
            scale = Mathf.Lerp(0.3f, 0, lerp);
            transform.localScale = new Vector3(scale, scale, scale);

            colorLerp += 0.5f * Time.deltaTime;
            colorLerp = Mathf.Clamp(colorLerp, 0f, 1f);

            Renderer rend = gameObject.GetComponent<Renderer>();
            // dust falls from 5 to 0; for example, at one second colorLerp is 0.5 and dust is 2.5.
            // Red stays 0, while green, blue and alpha take dust.
            float dust = Mathf.Lerp(5f, 0, colorLerp);
            Color cyan = new Color(0f, 100f, 100f);
            cyan.b = dust;
            cyan.g = dust;
            cyan.a = dust;

            rend.material.SetColor("_EmissionColor", cyan);
            rend.material.SetColor("_Color", cyan);
        }
    }

    void NoHealth() {
        activated = false;
        // Detached into the scene root so the piece moves on its own instead of with the player.
        gameObject.transform.parent = null;
        Col.enabled = true;
        gameObject.AddComponent<Rigidbody>();
        CubeRigid = gameObject.GetComponent<Rigidbody>();
        CubeRigid.useGravity = false;
        CubeRigid.mass = 1;
        CubeRigid.drag = Drag;
        CubeRigid.angularDrag = 0f;
        Col.size = new Vector3(1, 1, 1);
        CubeRigid.AddTorque(new Vector3(Random.Range(0f, 100f), Random.Range(0f, 100f), Random.Range(0f, 100f)));

		GameObject SmokeTrail = Instantiate(Resources.Load("FireTrail"),
		gameObject.transform.position + new Vector3(0f, 0.3f, 0f), gameObject.transform.rotation) as GameObject;
		// Parented to the piece so the trail follows it and is destroyed with it.
		SmokeTrail.transform.parent = gameObject.transform;
		SmokeTrail.GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", Color.cyan);
		SmokeTrail.GetComponent<ParticleSystemRenderer>().material.SetColor("_Color", Color.cyan);
        Destroy(gameObject, 7);
    }
}
