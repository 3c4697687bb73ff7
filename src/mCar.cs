/*
 * Flags a crash for gameController through the static isGameOver, reset in Start: hitting any
 * object not named "myPlane" or "truck" ends the run, while hitting "truck" sets
 * CamSmoothFollow.height to 1.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class mCar : MonoBehaviour {


    public static bool isGameOver;
     
	// Use this for initialization
    public virtual void Start () {
        isGameOver = false;
    }
	
	// Update is called once per frame
    public virtual void Update () {
	
	}

    public virtual void OnCollisionEnter(Collision other) {
     
        if(other.gameObject.name == "truck")
            CamSmoothFollow.height = 1f;


        if(other.gameObject.name != "myPlane")
        {
            if(other.gameObject.name != "truck")
                isGameOver = true;
        }
    }
}
