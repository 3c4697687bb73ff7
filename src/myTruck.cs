using UnityEngine;

public class myTruck : MonoBehaviour {


    // Use this for initialization
    public virtual void Start () {


    }
	
    // Update is called once per frame
    public virtual void Update () {


    }

    /// <summary>
    /// Any hit other than the ground or a "Player"-tagged object counts as a crash.
    /// </summary>
    public virtual void OnCollisionEnter(Collision other) {


        // if truck dint crashed with the plane
        if(other.gameObject.name != "myPlane" &&  other.gameObject.tag != "Player")
        {
            mCar.isGameOver = true;
        }


    }
}
