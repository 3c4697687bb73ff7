/*
 * Shows the map panel when the scene starts and hides it after four seconds through dsable, or
 * earlier on Escape; mapButtonMethod shows it again.
 */
using UnityEngine;

public class MapDisplay : MonoBehaviour {


	public GameObject MapPanel;

    // Use this for initialization
    public virtual void Start () {

        MapPanel.SetActive(true);

        Invoke("dsable",4 );

    }
	
    // Update is called once per frame
    public virtual void Update () {
	
        if (Input.GetKeyDown (KeyCode.Escape)) 
        {
            dsable();


        }

    }

    public virtual void dsable()
    {
        

        MapPanel.SetActive(false);
    }


    public virtual void mapButtonMethod()
    {

        MapPanel.SetActive(true);

    }
}
