using UnityEngine;

/// <summary>
/// Flashes an object's renderers when something other than an obstacle hits it, fading from
/// changeColor to resetColor, and dims a core emission colour by the ratio of HP to maxHP. Start
/// picks the palette, fade rate and HP range from the tag, and an object named Player overrides
/// them. A collision sets active, Update runs the fade while active, and LateUpdate stops it once
/// the colour reaches resetColor.
/// </summary>
public class Obstacle : MonoBehaviour {  
    Color changeColor = Color.cyan;
    Color resetColor = Color.white;
    Color color;
    Color coreColor;
    
    float lerp;
    float resetTime;
    
    Renderer[] shader;
    
    float HP;
    float maxHP;

    bool active = true;

    float LightIntensity;

	void Start () {
        switch (this.gameObject.tag){
            case "Friend":
                changeColor = Color.yellow;
                resetColor = Color.cyan;
                coreColor = Color.white;
                // The Friend, Enemy and Player cases expect CubeInfo and Light components; the
                // other tags need neither.
                CubeInfo cube = this.gameObject.GetComponent<CubeInfo>();
                HP = cube.HP;
                LightIntensity = this.gameObject.GetComponent<Light>().intensity;
                resetTime = 5f;
                maxHP = 50;
                break;
            case "Enemy":
                changeColor = Color.yellow;
                resetColor = Color.red;
                coreColor = Color.white;
                CubeInfo cube2 = this.gameObject.GetComponent<CubeInfo>();
                HP = cube2.HP;
                LightIntensity = this.gameObject.GetComponent<Light>().intensity;
                resetTime = 5f;
                maxHP = 50;
                break;
            case "Obstacle":
                changeColor = Color.cyan;
                resetColor = Color.white;
                coreColor = Color.white;
                // The passive tags start at HP 1 of 100 until ColorChange sets HP.
                HP = 1;
                maxHP = 100;
                resetTime = 1;
                break;
            case "BluThing":
                changeColor = Color.white;
                resetColor = Color.cyan;
                coreColor = Color.white;
                HP = 1;
                maxHP = 100;
                resetTime = 1;
                break;
            case "RedThing":
                changeColor = Color.white;
                resetColor = Color.red;
                coreColor = Color.white;
                HP = 1;
                maxHP = 100;
                resetTime = 1;
                break;



        }
        if (this.name == "Player"){
            changeColor = Color.yellow;
            resetColor = Color.cyan;
            coreColor = Color.white;
            CubeInfo player = this.gameObject.GetComponent<CubeInfo>();
            HP = player.HP;
            LightIntensity = this.gameObject.GetComponent<Light>().intensity;
            resetTime = 5f;
            maxHP = 200f;
        }
	}

	void Update () {
        // Renderers are collected again every frame, so children added later are included.
        shader = GetComponentsInChildren<Renderer>();
        if (active){
        ColorChange();
        }
    }

    void LateUpdate() {
        // Color.Lerp clamps at 1, so once lerp reaches 1 the colour equals resetColor exactly and
        // the flash ends: after 0.2 seconds at resetTime 5, or one second at resetTime 1.
        if (color == resetColor && active){
            active=false;
            lerp = 0;
        }
        // For example, HP 25 of maxHP 50 gives a core of 0.5 grey at half alpha.
        coreColor.r = HP / maxHP;
        coreColor.g = HP / maxHP;
        coreColor.b = HP / maxHP;
        coreColor.a = HP / maxHP;

        // The product compounds: at half HP the value halves on every LateUpdate.
        LightIntensity *= HP / maxHP;
    }

    void OnCollisionEnter (Collision col){
        // Hits from other obstacles do not restart the flash.
        if (col.gameObject.tag != "Obstacle"){
        active = true;
        lerp = 0;
        }
    }

    void ColorChange(){
        // HP is refreshed from CubeInfo only while flashing; tags without CubeInfo use 30.
        switch (this.gameObject.tag){
            case "Friend":
                CubeInfo cube = this.gameObject.GetComponent<CubeInfo>();
                HP = cube.HP;
                break;
            case "Enemy":
                CubeInfo cube2 = this.gameObject.GetComponent<CubeInfo>();
                HP = cube2.HP;
                break;
            default:
                HP = 30;
                break;
        }
        // lerp grows by resetTime per second.
        lerp += resetTime * Time.deltaTime;
        color = Color.Lerp (changeColor, resetColor, lerp);

        // In each pass the object's own emission is set to color and then the ith renderer's
        // emission to coreColor, so which value the object itself ends with depends on its place
        // in the array.
        for (int i = 0; i < shader.Length; i++){
        GetComponent<Renderer>().material.SetColor ("_Color", color);
        GetComponent<Renderer>().material.SetColor ("_EmissionColor", color);
        shader[i].material.SetColor("_EmissionColor", coreColor);
        }
    }
}
