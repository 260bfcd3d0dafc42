/*
 * Runs the menu, game, pause, instruction and quit screens as a state machine. Button handlers
 * only record the previous state and set currentState. Update then applies the new state once: it
 * swaps the active screen, sets Time.timeScale and turns input components on the InputManager
 * object on or off. The sound on/off choice is stored in PlayerPrefs under "sound" and reapplied
 * in Start. Other scripts reach the instance through the static Instance.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Instance is null before any GUIManager has awoken. If several exist, the
    /// last one to awake is kept.
    /// </summary>
    private static GUIManager instance;
    public enum MainStates
    {
        Main,
        Game,
        Pause,
        Instruction,
        Quit
    }
    /// <summary>
    /// Read by Update every frame; changing it is the only way to switch screens.
    /// </summary>
    public MainStates currentState;

    public GameObject MainScreen;
    public GameObject GameScreen;
    public GameObject PauseScreen;
    public GameObject QuitScreen;
    public GameObject InstructionScreen;

    public GameObject toolbar;
    public GameObject arrow;
    public GameObject soundyes;
    public GameObject soundno;

    public GameObject volumeyes;
    public GameObject volumeno;

    public GameObject hideAble;
    public GameObject[] selectedButt;

    /// <summary>
    /// Restored by OnQuitNoClicked. Every handler except that one overwrites it.
    /// </summary>
    private MainStates lastState;
    public string rateURL = "market://details?id=com.cylaza.beatthecop";

    public static GUIManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        // A missing key defaults to 1, so sound starts on at first launch.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            SoundOn();
        }
        
        else
        {
            SoundOff();
        }
    }

    void Update()
    {

        // Escape always leads to Main, even from Game or Pause.
        if (Input.GetKeyUp(KeyCode.Escape))
            OnMainClicked();

        switch (currentState)
        {
            case MainStates.Main:
                // The activeSelf check makes each case's block run once per entry into the state.
                // It runs again only if something else deactivates that screen.
                if (!MainScreen.activeSelf)
                {
                    if (GameObject.FindGameObjectWithTag("Gun") != null)
                    {
                        Destroy(GameObject.FindGameObjectWithTag("Gun"));
                    }
                    // Pause sets timeScale to 0, so it is reset to 1 here when leaving to the
                    // menu.
                    Time.timeScale = 1;
                    MainScreen.SetActive(true);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    InstructionScreen.SetActive(false);
                    hideAble.SetActive(false);
                    // Main disables all six of these input components. Game re-enables only
                    // SwitchingModes.
                    GameObject.Find("InputManager").GetComponent<SwitchingModes>().enabled = false;
                    GameObject.Find("InputManager").GetComponent<BeatBuddy>().enabled = false;
                    GameObject.Find("InputManager").GetComponent<GunShot>().enabled = false;
                    GameObject.Find("InputManager").GetComponent<ClubBeater>().enabled = false;
                    GameObject.Find("InputManager").GetComponent<ThrowGernade>().enabled = false;
                    GameObject.Find("InputManager").GetComponent<MoveHead>().enabled = false;
                    
                    

                }
                break;

            case MainStates.Game:
                if (!GameScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    GameScreen.SetActive(true);
                    PauseScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    InstructionScreen.SetActive(false);
                    hideAble.SetActive(true);
                    GameObject.Find("InputManager").GetComponent<SwitchingModes>().enabled = true;
                   
                    Time.timeScale = 1;

                }
                break;

            case MainStates.Pause:
                if (!PauseScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(true);
                    QuitScreen.SetActive(false);
                    InstructionScreen.SetActive(false);
                    hideAble.SetActive(false);
                    // The Quit and Instruction cases never touch timeScale. For example, Pause
                    // then Quit keeps time frozen at 0.
                    Time.timeScale = 0;
      
                }
                break;
            
            case MainStates.Quit:
                if (!QuitScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    QuitScreen.SetActive(true);
                    InstructionScreen.SetActive(false);
                    hideAble.SetActive(false);
                }
                break;


            case MainStates.Instruction:
                if (!InstructionScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    InstructionScreen.SetActive(true);
                    QuitScreen.SetActive(false);
                    hideAble.SetActive(false);
                }
                break;



        }



    }
    public void OnMainClicked()
    {
        lastState = currentState;
        currentState = MainStates.Main;

    }

    public void OnGameClicked()
    {
        lastState = currentState;
        currentState = MainStates.Game;

        // Only a fresh start from Main selects weapon 0. Resuming from Pause keeps the earlier
        // highlight.
        if (lastState == MainStates.Main)
            OnWeaponSelected(0);

       
       
    }
    public void OnInstructionClicked()
    {
        lastState = currentState;
        currentState = MainStates.Instruction;

    }
    public void OnPauseClicked()
    {
        ShowAds.ShowUnityadd();
        lastState = currentState;
        currentState = MainStates.Pause;

    }
    public void OnQuitClicked()
    {
        ShowAds.ShowHeyzapp();
        lastState = currentState;
        currentState = MainStates.Quit;
    }

    public void OnQuitYesClicked()
    {
        
        Application.Quit();
        
    }
    public void OnQuitNoClicked()
    {
        // Returns to the screen that was open before Quit. For example, Pause → Quit → No restores
        // Pause, and Update reapplies it because PauseScreen is inactive.
        currentState = lastState;
    }
    public void OnArrowClicked()
    {
        arrow.SetActive(false);
        toolbar.SetActive(true);
    }
    IEnumerator HideToolbarAfterDelay()
    {
        // WaitForSeconds uses scaled time, so while timeScale is 0 the toolbar stays visible until
        // time resumes.
        yield return new WaitForSeconds(1.0f);
        arrow.SetActive(true);
        toolbar.SetActive(false);
    } 
    public void OnRateClicked()
    {
        Application.OpenURL(rateURL);

    }
    public void OnStartClicked()
    {
        GameObject.Find("InputManager").GetComponent<SwitchingModes>().DragCop();


    }
    public void OnButtononSelected()
    {
        SoundManager.Instance.PlayButtonSound(0);
    }
   
    public void SoundOn()
    {
        SoundManager.Instance.PlayButtonSound(0);
        // SoundOn activates soundno and volumeno and hides soundyes and volumeyes. SoundOff does
        // the reverse, so exactly one pair is shown.
        soundno.SetActive(true);
        volumeno.SetActive(true);
        soundyes.SetActive(false);
        volumeyes.SetActive(false);
        SoundManager.Instance.musicSource.mute = false;
        SoundManager.Instance.soundSource.mute = false;

        // Save writes the preference immediately rather than waiting for the application to exit.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.Save();

    }
    public void SoundOff()
    {
        SoundManager.Instance.PlayButtonSound(0);
        soundno.SetActive(false);
        volumeno.SetActive(false);
        soundyes.SetActive(true);
        volumeyes.SetActive(true);
        SoundManager.Instance.musicSource.mute = true;
        SoundManager.Instance.soundSource.mute = true;


        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.Save();
    }
   public void OnWeaponSelected(int index)
    {
        SoundManager.Instance.PlayButtonSound(1);
        // Activates only the entry at index and deactivates the rest. An index outside the array
        // leaves none active.
        for (int i = 0; i < selectedButt.Length; i++)
        {
             if(i==index)
            {
                selectedButt[i].SetActive(true);
            }
            else
            {
                selectedButt[i].SetActive(false);
            }
        }
        // Each selection starts its own coroutine. Two selections within a second each hide the
        // toolbar one second after their own click.
        StartCoroutine(HideToolbarAfterDelay());
    }
    public void ShareButton()
    {
        // Shares the same store link that OnRateClicked opens.
        SocialNetworks.ShareURL("Play Beat The Cop!", rateURL);
    }
}
