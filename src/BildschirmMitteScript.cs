/*
 * Drives a screen that shows a skull caption in scenes whose name, before the first underscore,
 * contains a "0", and robot silhouettes elsewhere. At the end of a level,
 * levelDoneAndSetScreenStatus picks a localized result message and a grade, fills the two text
 * meshes and starts a two-second repeating call to switchScreenContent. Each of those calls goes
 * through ShowSilluetes, which alternates between the silhouette page and the evaluation page
 * while isNormalLevel is true. SetLevelEndStatus(true) and resetScreen stop that cycle, and Update
 * redraws the plain screen whenever the active scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BildschirmMitteScript : MonoBehaviour
{
    /// <summary>
    /// These are page indices for CURRENT_SCREEN_STATUS; ShowSilluetes handles 0 and 1, and
    /// CURRENT_SCREEN_MAX of 1 keeps the counter within those two.
    /// </summary>
    private const int SCREEN_STATUS_ROBOTS = 0;
    private const int CURRENT_SCREEN_TEXT = 1;
    private const int CURRENT_SCREEN_ICONS = 2;
    /// <summary>
    /// This flag is static, so every instance shares it; switchScreenContent only redraws while it
    /// is true.
    /// </summary>
    public static bool switchScreenIntoLevelEndStatus = false;
    public GameObject silluettes;
    public TextMesh screenCation;
    public TextMesh robotStatus;
    public TextMesh overallProgress;

    public GameObject iconSiluettes;
    public loopMaterialTexture loopMaterialTextureJob;
    public loopMaterialTexture loopMaterialTextureArea;

    public GameObject skully;
    public bool hideSilluetes;
    public string FabrikScene;
    public string[] Lobby;
    public string[] levels;

    /// <summary>
    /// Each localized pair is indexed by LocalizationScript.LANGUAGE, with English at index 0 and
    /// German at index 1, so LANGUAGE must be 0 or 1.
    /// </summary>
    private string[] PERFECTJOB = {"Perfect job", "Perfekt"};
    private string[] WELLDONE = { "Well done", "Gute Arbeit" };
    private string[] DECENT = { "Decent", "Zufriedenstellend" };
    private string[] MENDABLE = { "Mendable", "Ausreichend" };
    private string[] WORKTORULE = { "Work-to-rule", "Dienst nach\nVorschrift" };
    private string[] FAILURE = { "Failure", "Unbefriedigend" };
    private string[] ROBOT_STATUS = {"Robot Status", "Roboterstatus"};
    private string[] EVALUATION = {"Evaluation:", "Auswertung:"};
    private string[] STATUS_NEW_JOB_AREA = { "You got a promotion and\naccess to a new area.", "Sie wurden befördert und\nkönnen in einen neuen Bereich."};
    private string[] STATUS_NEW_JOB_ITEM = { "You got a promotion and\nsomething for your office.", "Sie wurden befördert und\n Ihr Büro erweitert." };
    private string[] STATUS_NEW_LEVEL = { "You got acces\nto a new area.", "Sie erhalten Zugang\nzu einem neuen Bereich." };
    private string[] STATUS_NEW_ITEM = { "You got something\nfor your office.", "Sie erhalten eine\nPrämie für ihr Büro." };
    private string[] STATUS_IMPROVEMENT = { "You improved your score.", "Sie haben Ihr\nErgebnis verbessert."};
    /// <summary>
    /// The English and German lists must have the same length, because the index drawn from the
    /// English list is also used for the German one.
    /// </summary>
    private string[] STATUSES_POORLY_EN = { "Think of your career!", "Do not destroy the robots.", "Try again, please." };
    private string[] STATUSES_POORLY_DE = { "Denken Sie an\nIhre Karriere!", "Bitte zerstören Sie\nnicht die Roboter.", "Versuchen Sie\nes nochmal." };
    
    public string SCREEN_STATUS = string.Empty;
    /// <summary>
    /// This page counter persists between cycles and is not reset by resetScreen, so a new cycle
    /// may start on either page.
    /// </summary>
    private int CURRENT_SCREEN_STATUS = 0;
    private int CURRENT_SCREEN_MAX = 1;
    private int currentSavedRobots = 0;
    /// <summary>
    /// This is true only from levelDoneAndSetScreenStatus until SetLevelEndStatus(true),
    /// resetScreen or a skull scene clears it; while it is true, ShowSilluetes pages between the
    /// silhouettes and the evaluation.
    /// </summary>
    private bool isNormalLevel = false;
    private string currentScene;

    // Use this for initialization
    void Start()
    {
        currentScene = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        // clean screen when a new level is loaded
        if(currentScene != SceneManager.GetActiveScene().name)
        {
            currentScene = SceneManager.GetActiveScene().name;
            ShowSilluetes(false);
            Debug.Log("SHOW SILLUETES IN UPDATE");
        }
    }

  
    /// <summary>
    /// Messages are chosen in this order: new robots plus a new level gives an area or item
    /// message, which newJob may overwrite; otherwise any gain gives the improvement message;
    /// otherwise zero saved gives a random scolding; otherwise the saved count is shown. For
    /// example, totals of 30 and 5 more give 25 &gt; 22, so the item message, and with newJob, 30
    /// &gt; 22 gives the job item message.
    /// </summary>
    public void levelDoneAndSetScreenStatus(bool newRobots, bool newJob, bool newlevel, int moreSavedRobots, int currentSavedRobots, int totalSavedRobots) {

		// The parameter has the same name as the field, so "this" is needed to store it.
		this.currentSavedRobots = currentSavedRobots;

        // Both icon animations are stopped first, so only the animation this result starts keeps
        // playing.
        setIconAnimationBack();

        if (newRobots && newlevel)
        {
            if (totalSavedRobots -moreSavedRobots > 22)
            {
                SCREEN_STATUS = STATUS_NEW_ITEM[LocalizationScript.LANGUAGE];
            }

            else
            {
                SCREEN_STATUS = STATUS_NEW_LEVEL[LocalizationScript.LANGUAGE];
            }

            loopMaterialTextureArea.startAnimation();


            if (newJob)
            {
                if (totalSavedRobots <= 22)
                {
                    SCREEN_STATUS = STATUS_NEW_JOB_AREA[LocalizationScript.LANGUAGE];
                }
                else
                {
                    SCREEN_STATUS = STATUS_NEW_JOB_ITEM[LocalizationScript.LANGUAGE];
                }

                loopMaterialTextureJob.startAnimation();
            }
        }

        else if (moreSavedRobots >= 1)
		{
			SCREEN_STATUS = STATUS_IMPROVEMENT[LocalizationScript.LANGUAGE];
		}

        else if(currentSavedRobots == 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so i is 0, 1 or 2.
            int i = Random.Range(0, STATUSES_POORLY_EN.Length);

            if (LocalizationScript.LANGUAGE == (int)LocalizationScript.Language.EN)
            {
               SCREEN_STATUS = STATUSES_POORLY_EN[i];
            }
            else
            {
                SCREEN_STATUS = STATUSES_POORLY_DE[i];
            }
        }
		else if(LocalizationScript.LANGUAGE == (int)LocalizationScript.Language.EN) {
			SCREEN_STATUS = "You saved " + currentSavedRobots + " robots";
		}
		else {
			SCREEN_STATUS = "Sie haben " + currentSavedRobots + "\nRoboter gerettet";
		}
        
        overallProgress.text = SCREEN_STATUS;
        robotStatus.text = showRobotStatus(currentSavedRobots);


        switchScreenIntoLevelEndStatus = true;
        isNormalLevel = true;
        // CancelInvoke comes first so repeated level ends don't stack several repeating invokes;
        // the zero delay shows the first page at once.
        CancelInvoke();
        InvokeRepeating("switchScreenContent", 0f, 2.0f);

    }


    private void setIconAnimationBack() {
        loopMaterialTextureArea.stopAnimation();
		loopMaterialTextureJob.stopAnimation();

    }

    /// <summary>
    /// The caption depends on the scene prefix; for "0_IntroScene" the first part is "0", so the
    /// skull and "Death Trap Inc" are shown. Contains also matches a prefix such as "10".
    /// </summary>
    public void SetLevelEndStatus(bool status)
    {
        switchScreenIntoLevelEndStatus = status;

        // force set name
        if(currentScene == null)
        {
            currentScene = SceneManager.GetActiveScene().name;
        }
        Debug.Log("currentScene " + currentScene);

        // Split always returns at least one element, so scenes[0] is always there.
        string[] scenes = currentScene.Split('_');

        // hideScreenItems clears hideSilluetes, which the non-skull branch then sets again.
        hideScreenItems();

        if (scenes[0].Contains("0"))
        {
           
            screenCation.text = "Death Trap Inc";
            isNormalLevel = false;
            skully.SetActive(true);    
        }
        else
        {
           
            screenCation.text = ROBOT_STATUS[LocalizationScript.LANGUAGE];
            hideSilluetes = true;
            skully.SetActive(false);
            silluettes.SetActive(true);
            
        }

        setIconAnimationBack();

        if (status)
        {
            // Ending the level-end status stops the cycle and shows the silhouettes now.
            isNormalLevel = false;
            ShowSilluetes(true);
            CancelInvoke();
        }
       
    }

    /// <summary>
    /// This is invoked by its name string from InvokeRepeating, so renaming it silently stops the
    /// cycle.
    /// </summary>
    public void switchScreenContent()
    {
        if (switchScreenIntoLevelEndStatus)
        {
            ShowSilluetes(hideSilluetes);
        }

    }
   
    /// <summary>
    /// Everything is switched off here; callers turn back on only what their page needs.
    /// </summary>
    public void hideScreenItems()
    {
        skully.SetActive(false);
        hideSilluetes = false;
        silluettes.SetActive(false);
        robotStatus.gameObject.SetActive(false);
        overallProgress.gameObject.SetActive(false);
        iconSiluettes.SetActive(false);
    }

    private void ShowSilluetes(bool show)
    {
        
        if(currentScene == string.Empty)
        {
            currentScene = SceneManager.GetActiveScene().name;
        }
        // The placeholder array keeps scenes[0] readable when currentScene is null.
        string[] scenes = new string[2] { string.Empty, string.Empty };

        if (currentScene != null)
        {
            scenes = currentScene.Split('_');
        }
       
       // This caption is kept only on the skull branch; the other branch overwrites it.
       screenCation.text = "Death Trap Inc";
        if (scenes[0].Contains("0"))
        {
            isNormalLevel = false;
            hideScreenItems();
            skully.SetActive(true);
        }
        else
        {
            screenCation.text = ROBOT_STATUS[LocalizationScript.LANGUAGE];
            hideSilluetes = true;
            skully.SetActive(false);
            silluettes.SetActive(true);
        }
      
        // Trace: with the status at 0 the robot page shows and the status becomes 1; on the next
        // tick the evaluation page shows, and since 1 is not below 1, the status returns to 0.
        if (isNormalLevel)
        {

            hideScreenItems();
            switch (CURRENT_SCREEN_STATUS)
            {
                case SCREEN_STATUS_ROBOTS:
                    screenCation.text = ROBOT_STATUS[LocalizationScript.LANGUAGE];
                    hideSilluetes = true;
                    silluettes.SetActive(true);
                    break;

                case CURRENT_SCREEN_TEXT:
                    screenCation.text = EVALUATION[LocalizationScript.LANGUAGE];
                    robotStatus.gameObject.SetActive(true);
                    overallProgress.gameObject.SetActive(true);
                    break;

            }
            if (CURRENT_SCREEN_STATUS < CURRENT_SCREEN_MAX)
            {
                CURRENT_SCREEN_STATUS ++;
            }
            else
            {
                CURRENT_SCREEN_STATUS = 0;
            }
        }
        
    }


   /// <summary>
   /// The grade comes from the percentage of the level's maximum; for example, 7 of 10 robots gives
   /// 70%, which is "Decent". Zero robots skips the division and gives "Failure".
   /// </summary>
   public string showRobotStatus(int robots)
    {
        float maxRobots = getMaxRobots();
        float p = robots;
        float percentage = 0;
        if (p != 0) { percentage = (p / maxRobots) * 100f; }
        string status = string.Empty;

        if (percentage == 100) { status = PERFECTJOB[LocalizationScript.LANGUAGE]; }
        else if (percentage >= 80) { status = WELLDONE[LocalizationScript.LANGUAGE]; }
        else if (percentage >= 60) { status = DECENT[LocalizationScript.LANGUAGE]; }
        else if (percentage >= 40) { status = MENDABLE[LocalizationScript.LANGUAGE]; }
        else if (percentage >= 20) { status = WORKTORULE[LocalizationScript.LANGUAGE]; }
        else { status = FAILURE[LocalizationScript.LANGUAGE]; }

        return status;
    }

    public int getMaxRobots()
    {
        // GameObject.Find searches by name on every call, so an active object named "ScoreObject"
        // carrying LevelScoreScript has to exist in the scene.
        GameObject myscoreobj = GameObject.Find("ScoreObject");
        LevelScoreScript myscore = myscoreobj.GetComponent<LevelScoreScript>();

		return myscore.maxRobots;
    }

    public void resetScreen()
    {
        CancelInvoke();
        setIconAnimationBack();
        hideScreenItems();
        // isNormalLevel is cleared before ShowSilluetes so it draws only the plain skull or
        // silhouette screen without advancing the page counter.
        isNormalLevel = false;
        ShowSilluetes(false);
    }


}
