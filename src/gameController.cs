/*
 * Runs one level. Each frame it copies the car's speed and the countdown into UI text, reveals
 * parking slots and walls as the static nextParking advances, and sizes a progress bar from
 * CarCameras.waitSecond. It also handles Escape pausing and shows the failed or completed dialog
 * once. Crash and completion are read from the static flags mCar.isGameOver and
 * levelComplete.isLevelComplete, which those scripts reset in their own Start. A repeating
 * timerDec call counts the timer down and fails the level at zero, and pausing and both end
 * dialogs set a near-zero time scale and write "showAds" to PlayerPrefs.
 */
using UnityEngine;
using UI = UnityEngine.UI;


public class gameController : MonoBehaviour
{

    public GameObject pauseBtn;
    public GameObject controlss;
    public GameObject pauseDg;
    public GameObject levelComDg;
    public GameObject levelFailedDg;
    /// <summary>
    /// Tracks the pause dialog so Escape toggles it; pauseBtnButtonMethod sets it too, so the next
    /// Escape resumes.
    /// </summary>
    bool isPause;
    /// <summary>
    /// Cleared after the first end dialog, so only one of the crash or completion branches in
    /// Update runs per level, and only once.
    /// </summary>
    bool firstTimeAd;

    public UI.Image progressBar;

    public float progressBar_value;
    public UI.Text percentage;
    public GameObject bg_progressbar;

    public GameObject parking1;
    public GameObject parking2;
    public GameObject parking3;
    public GameObject parking4;
    public GameObject parkingWall1;
    public GameObject parkingWall2;
    public GameObject parkingWall3;
    public GameObject parkingWall4;

    // static ( 'shared' i:e for all ) variable
    public static int nextParking;

    /// <summary>
    /// Seconds left, counted down by timerDec; the value at completion is copied into savedTime.
    /// </summary>
    public int timer;
    public UI.Text timerText;
    public UI.Text savedTime;

    public UI.Text kph;
    public UI.Text mph;

    // Use this for initialization
    public virtual void Start()
    {

        nextParking = 1;

        pauseBtn.SetActive(true);

        parking1.SetActive(true);
        parking2.SetActive(false);
        parking3.SetActive(false);
        parking4.SetActive(false);

        parkingWall1.SetActive(false);
        parkingWall2.SetActive(false);
        parkingWall3.SetActive(false);
        parkingWall4.SetActive(false);

        levelFailedDg.SetActive(false);

        progressBar.enabled = false;
        bg_progressbar.SetActive(false);

        Time.timeScale = 1;
        controlss.SetActive(true);
        pauseDg.SetActive(false);
        isPause = false;
        firstTimeAd = true;

        levelComDg.SetActive(false);
        // First tick after 2 seconds, then one every second.
        InvokeRepeating("timerDec", 2, 1);

    }

    // Update is called once per frame
    public virtual void Update()
    {


        // game is over ( crashed )
        if (mCar.isGameOver && firstTimeAd)
        {
            print("game is over... ");
            // gameOver also runs from timerDec and sets mCar.isGameOver itself, so on the next
            // frame this branch calls it once more and then clears firstTimeAd.
            gameOver();
            firstTimeAd = false;
        }


        // spped of the car which is declared in CarMain script
        kph.text = (string.Empty + CarMain.my_speedKph);
        // Converts km/h to mph and truncates, e.g. 100 × 0.621371 = 62.1371 is shown as 62.
        mph.text = (string.Empty + UnityScript.Lang.UnityBuiltins.parseInt(CarMain.my_speedKph * 0.621371f));

        timerText.text = (string.Empty + timer);

        // 1 = first level parking, when level begins

        // 2 = means level is completed, next level parking appears 

        // lets activate next parking slots when the parking before it is completed


        if (nextParking == 2)
        {

            // Walls are only ever switched on after Start, so each stage adds the wall of the slot
            // before it and earlier walls stay active; by stage 4 walls 1 to 3 are on.
            parking1.SetActive(true);
            parking2.SetActive(true);
            parking3.SetActive(false);
            parking4.SetActive(false);

            parkingWall1.SetActive(true);

        }

        if (nextParking == 3)
        {

            parking1.SetActive(true);
            parking2.SetActive(true);
            parking3.SetActive(true);
            parking4.SetActive(false);

            parkingWall2.SetActive(true);

        }

        if (nextParking == 4)
        {

            parking1.SetActive(true);
            parking2.SetActive(true);
            parking3.SetActive(true);
            parking4.SetActive(true);

            parkingWall3.SetActive(true);

        }

        // Past the fourth stage only the last wall is added; the slots keep their stage-4 state.
        if (nextParking > 4)
            parkingWall4.SetActive(true);

        // the progress bar / grows in the player's step 
        if (progressBar_value >= 0)
            progressBar_value = CarCameras.waitSecond;

        progressBar.fillAmount = progressBar_value;

        // The bar and its background show only between 1% and 99%, e.g. 0.456 gives "45 %"; at 0
        // or full they are hidden.
        if (progressBar_value <= 0.99f && progressBar_value >= 0.01f)
        {

            percentage.text = (UnityScript.Lang.UnityBuiltins.parseInt(progressBar_value * 100) + " %");

            progressBar.enabled = true;
            bg_progressbar.SetActive(true);

        }
        else
        {

            bg_progressbar.SetActive(false);
            progressBar.enabled = false;
        }


        // pause in the android device or press esc to pause
        if (Input.GetKeyDown(KeyCode.Escape) && !mCar.isGameOver && !levelComplete.isLevelComplete)
        {

            // Escape is ignored once the level is failed or completed, so an end dialog can't be
            // covered by the pause dialog.
            isPause = !isPause;

            if (isPause)
            {

                pauseBtn.SetActive(false);
                pauseDg.SetActive(true);
                controlss.SetActive(false);

                // A tiny positive time scale nearly freezes scaled time while paused.
                Time.timeScale = 0.00000000001f;

                PlayerPrefs.SetString("showAds", "true");
            }
            else
                resumeButtonMethod();
        }


        // for showing a admob video ad when level is completed
        if (levelComplete.isLevelComplete == true && firstTimeAd == true)
        {

            print("level complete here... ");

            savedTime.text = (timer + "");

            levelComDg.SetActive(true);
            controlss.SetActive(false);
            pauseBtn.SetActive(false);

            // Keeps the highest finished scene index and never lowers it; the main menu unlocks
            // level buttons from this value.
            if (PlayerPrefs.GetInt("levelComplete") < Application.loadedLevel)
                PlayerPrefs.SetInt("levelComplete", Application.loadedLevel);

            Time.timeScale = 0.00000000001f;

            firstTimeAd = false;

            PlayerPrefs.SetString("showAds", "true");
        }



    }


    public virtual void timerDec()
    {

        // At zero the level fails; the repeating call keeps reaching gameOver on later ticks,
        // which only re-shows the same dialog.
        if (timer > 0)
            timer--;
        else
            gameOver();
    }


    // ****** METHODS *****

    public virtual void pauseBtnButtonMethod()
    {

        // Set so that a later Escape press resumes instead of pausing again.
        isPause = true;

        pauseBtn.SetActive(false);
        pauseDg.SetActive(true);
        controlss.SetActive(false);

        Time.timeScale = 0.00000000001f;

        PlayerPrefs.SetString("showAds", "true");
    }

    public virtual void homeButtonMethod()
    {
        Application.LoadLevel(1);
    }

    public virtual void restartButtonMethod()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void resumeButtonMethod()
    {

        // Restores normal speed from the near-zero pause scale.
        Time.timeScale = 1;

        pauseBtn.SetActive(true);
        pauseDg.SetActive(false);
        controlss.SetActive(true);

        isPause = false;
    }

    public virtual void nextButtonMethod()
    {
        // Loads the next scene by build index; the main menu maps level n to scene n+1.
        Application.LoadLevel(Application.loadedLevel + 1);

    }


    public virtual void gameOver()
    {
        // to show an admob ad

        PlayerPrefs.SetString("showAds", "true");

        // Marks the run over, so a timer fail also stops the back button from pausing.
        mCar.isGameOver = true;

        levelFailedDg.SetActive(true);
        controlss.SetActive(false);
        pauseBtn.SetActive(false);

        Time.timeScale = 0.00000000001f;
    }


}
