using UnityEngine;
using UI = UnityEngine.UI;

/// <summary>
/// Trigger at the goal; any collider named exactly "truck_body" ends the level.
/// </summary>
public class levelComplete : MonoBehaviour {


    // this script is used in 'gameController' script 
    // for showing the ad by admob when level is completed
    public static bool isLevelComplete;

    // Use this for initialization
    public virtual void Start () {
        // Static, so it must be cleared on each scene start or the previous win would carry over.
        isLevelComplete = false;
    }
	
    // Update is called once per frame
    public virtual void Update () {

    }

    public virtual void OnTriggerEnter(Collider other) {

        if(other.gameObject.name == "truck_body")
            isLevelComplete = true;
    }


}
