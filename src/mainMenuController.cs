/*
 * Drives the main menu. Start restores the saved sound setting and hides lock overlays for levels
 * already reached, and Escape closes the level dialog or toggles the quit dialog. Each level
 * button shows a loading panel and loads its scene. Level button n loads scene n+1, and the
 * "levelComplete" value the level scenes save is a scene index, so it lines up with the lock
 * checks. The static fAd lets only the first level launch in a run write "showMenuAds".
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class mainMenuController : MonoBehaviour {

    // default true = adds are showen from the first time
    // static -> access from this script
    // to check if the ads in the menu are alreay showen, then 
    // no need to show them second time
    public static bool fAd = true;

    /// <summary>
    /// Tracks whether the quit dialog is open so Escape toggles it; noButtonMethod and
    /// backButtonMethod reset it.
    /// </summary>
    bool isQuit;
	public GameObject soundOn;
    public GameObject soundOff;
    public GameObject QuitDg;
    public GameObject levelSelectiocDg;

    /// <summary>
    /// Overlays covering level buttons 2 to 10; Start hides each one the saved progress has
    /// reached.
    /// </summary>
    public GameObject lockButton2;
    public GameObject lockButton3;
    public GameObject lockButton4;
    public GameObject lockButton5;
    public GameObject lockButton6;
    public GameObject lockButton7;

    public GameObject lockButton8;
    public GameObject lockButton9;
    public GameObject lockButton10;

    // when the level dialog is open, the back button closes it first
    bool isLevelDgActive;

    public GameObject loading;



	// Use this for initialization
	 
	public virtual void Start() {
        isLevelDgActive = false;
        // let the screen not to turn off ( sleep )
        Screen.sleepTimeout = -1;

        // the highest completed level, saved as the loadedLevel index
        int idKey  = PlayerPrefs.GetInt("levelComplete");

        // PlayerPrefs returns 0 for a missing key, so a first run starts muted; values other than
        // 0 or 1 leave the volume and toggles as they are.
        int soundKey = PlayerPrefs.GetInt("sound");

        if (soundKey==0) {
            AudioListener.volume = 0;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        if (soundKey == 1)
        {
            AudioListener.volume = 1;
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }



        // Finishing level 1 loads scene 2, which saves 2, so idKey 2 hides lock 2 only; in general
        // idKey k unlocks buttons 2 through k.
        if (idKey > 1)
            lockButton2.SetActive(false);
        if (idKey > 2 )
            lockButton3.SetActive(false);
        if (idKey > 3 )
            lockButton4.SetActive(false);
        if (idKey > 4 )
            lockButton5.SetActive(false);
        if (idKey > 5 )
            lockButton6.SetActive(false);
        if (idKey > 6)
            lockButton7.SetActive (false);
        if (idKey > 7)
                    lockButton8.SetActive (false);
        if (idKey > 8)
                    lockButton9.SetActive (false);
        if (idKey > 9)
        lockButton10.SetActive(false);
    }



	// Update is called once per frame
	public virtual void Update () {
	

        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            
            // With the level dialog open, Escape closes it and resets the quit state instead of
            // toggling the quit dialog.
            if(isLevelDgActive == true)
                backButtonMethod();
            else 
            { 
                isQuit = !isQuit;
		
                if (isQuit)
                    QuitDg.SetActive (true);
                else
                    QuitDg.SetActive (false);
            }

        }
	}

    // ******* BUTTON METHODS *******

public virtual void playButtonMethod()
	{

        // Lets the next Escape close this dialog rather than open the quit dialog.
        isLevelDgActive = true;
		levelSelectiocDg.SetActive (true);
	}

    public virtual void moreButtonMethod()
	{

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}


	/// <summary>
	/// Handler for the button shown while sound is on: saves 0, which Start reads as muted next
	/// launch.
	/// </summary>
	public virtual void soundOnMethod()
	{
		
        PlayerPrefs.SetInt("sound", 0);



		soundOn.SetActive (false);
		AudioListener.volume = 0;
		soundOff.SetActive (true);

	}

	/// <summary>
	/// Saves 1, so Start restores full volume next time.
	/// </summary>
	public virtual void soundOffMethod()
	{
		
        PlayerPrefs.SetInt("sound", 1);

		soundOn.SetActive (true);
		AudioListener.volume = 1;
		soundOff.SetActive (false);
	}

    public virtual void noButtonMethod()
	{

		QuitDg.SetActive (false);
		isQuit = false;
	}

    public virtual void yesButtonMethod()
	{

        Application.Quit();
	}




public virtual void level1_ButtonMethod()
	{
        loading.SetActive(true);

        // fAd is static and starts true, so across all ten level buttons only the first press in a
        // run sets "showMenuAds"; statics keep their value through scene loads.
        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
        
		// Level 1 is scene 2; each button loads its level number plus one.
		Application.LoadLevel (2);
	}


public virtual void level2_ButtonMethod()
	{
        loading.SetActive(true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
        
		Application.LoadLevel (3);
	}


public virtual void level3_ButtonMethod()
	{
        loading.SetActive(true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
        
		Application.LoadLevel (4);
	}


public virtual void level4_ButtonMethod()
	{
        loading.SetActive(true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
        
		Application.LoadLevel (5);
	}


public virtual void level5_ButtonMethod()
	{
        loading.SetActive(true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
        
		Application.LoadLevel (6);
	}


public virtual void level6_ButtonMethod()
	{
		loading.SetActive (true);
        
        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }
		Application.LoadLevel (7);
	}


public virtual void level7_ButtonMethod()
	{
		loading.SetActive (true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }

		Application.LoadLevel (8);
	}


public virtual void level8_ButtonMethod()
	{
		loading.SetActive (true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }

		Application.LoadLevel (9);
	}


public virtual void level9_ButtonMethod()
	{
		loading.SetActive (true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }

		Application.LoadLevel (10);
	}


public virtual void level10_ButtonMethod()
	{
		loading.SetActive (true);

        if(fAd == true) 
        {
            fAd = false;
            PlayerPrefs.SetString("showMenuAds", "true");

        }

		Application.LoadLevel (11);
	}


	/// <summary>
	/// Clearing isQuit too means the next Escape after closing opens the quit dialog.
	/// </summary>
	public virtual void backButtonMethod()
	{

        isLevelDgActive = false;
		isQuit = false;
		levelSelectiocDg.SetActive (false);
		
	}

	public virtual void shareButtonMethod()
	{

        SocialNetworks.ShareURL("Vehicles Transporter Big Truck", "https://play.google.com/store/apps/developer?id=Sample+Studio");
	}



}
