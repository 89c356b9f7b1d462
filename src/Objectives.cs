/*
 * Tracks per-level kill objectives and decides when a level is complete. Start reads the saved
 * level, fills the remaining counts and their totals from a fixed table, moves the matching icons
 * onto the dialog slots, and either shows that dialog or, on level 0, starts play at once. A
 * static collision event feeds goatCollidedWithObjectType, which lowers the count chosen by the
 * hit object's parent tag. Update polls checkLevelForComplete every frame and, once every count is
 * 0 or -1, saves the score and loads the result scene. The Help button reopens the dialog with
 * progress text and locks the joystick.
 */
using UnityEngine;

public class Objectives : MonoBehaviour {
	/// <summary>
	/// Remaining targets per kind; -1 marks a kind that is not part of this level, so its icon
	/// stays hidden and it counts as already met.
	/// </summary>
	int elephantCount = -1;
	int zebraCount = -1;
	int lionCount = -1;
	int deerCount = -1;
	int hipoCount = -1;
	int wolfCount = -1;
	int beerCount = -1;
	int pantherCount = -1;
	int cheetahCount = -1;
	int gorrilaCount = -1;
	int HunterCount = -1;
	int FoxCount = -1;
	int SoldierCount = -1;
	
	/// <summary>
	/// Starting counts copied after the level table runs; the dialog later shows progress as total
	/// minus remaining, over total.
	/// </summary>
	int totallionCount;
	int totalzebraCount;
	int totalelephantCount;
	int totaldeerCount;
	int totalhipoCount;
	int totalwolfCount;
	int totalbeerCount;
	int totalPantherCount;
	int totalCheetahCount;
	int totalgorrilaCount;
	int totalHunterCount;
	int totalFoxCount;
	int TotalSoldierCount;
	
	public GameObject objectivesDialouge;
	public GameObject pantherObjective;
	public GameObject zebraObjective;
	public GameObject lionObjective;
	public GameObject elephantObjective;
	public GameObject cheetaObjective;
	public GameObject deerObjective;
	public GameObject hipoObjective;
	public GameObject wolfObjective;
	public GameObject beerObjective;
	public GameObject GorilaObjective;
	public GameObject HunterObjective;
	public GameObject FoxObjective;
	public GameObject SoldierObjective;

	public GameObject playButton;
	public GameObject helpButton;

	/// <summary>
	/// Stays inactive while the objectives dialog is up; playGameButtonAction activates it.
	/// </summary>
	public GameObject gameTimer;
    /// <summary>
    /// Found on the same GameObject in Start; supplies the joystick and the score object used here.
    /// </summary>
    GamePlay gamePlayScript;


    /// <summary>
    /// Icon slots on the dialog; each level moves its objective icons to place1, place2 and onward
    /// in the order its case lists them.
    /// </summary>
    public GameObject place1;
    public GameObject place2;
    public GameObject place3;
    public GameObject place4;
    public GameObject place5;
    public GameObject place6;
    public GameObject place7;
    public GameObject place8;

    /// <summary>
    /// Static flag: 0 while the objectives dialog is up, 1 once play starts. Start resets it to 0,
    /// as a static value carries over between scene loads.
    /// </summary>
    public static int objective_chek;

    public GameObject pause_Dialog;

    public GameObject BAr_Life;
    public GameObject BAr_Life1;
    public GameObject LifeImage;

    /// <summary>
    /// True until Help is first pressed; picks between the starting "x2" text and the later "1/2"
    /// progress text.
    /// </summary>
    bool firstDisplay = true;

    // Initialization
    void Start() {
		objective_chek = 0;
        gamePlayScript = gameObject.GetComponent<GamePlay>();
        // Movement stays locked while the objectives dialog is shown; playGameButtonAction unlocks
        // it.
        gamePlayScript.joyStick.GetComponent<JoyStick>().joystickEnabled = false;

        // The static event keeps a reference to this instance, so OnDisable removes the handler
        // again.
        GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
        // Both button events pass a GameObject that the handlers ignore.
        playButton.GetComponent<DialogButton>().TouchDown_Click_Event += playGameButtonAction;
        helpButton.GetComponent<DialogButton>().TouchDown_Click_Event += helpGameButtonAction;

		// GetInt returns 0 when the key is missing, which takes the else branch: no counts are
		// set, play starts at once and Help is hidden.
		int levels = PlayerPrefs.GetInt("Level");
		if (levels > 0) {
			initilizeValuesPerLevel ();
			setObjectiveIconsOnDialouge ();
		}

        else
        {
            playGameButtonAction(null);
            helpButton.SetActive(false);
        }

	}
	
	void Update () {
		// On level 0 every count stays -1, so this is true from the first frame; the prefs are
		// then written each frame while the scene load is skipped.
		if (checkLevelForComplete()) {
            // Stores the current ScoreScript score under Earning before the scene change.
            PlayerPrefs.SetInt("Earning", gamePlayScript.scoreObject.GetComponent<ScoreScript>().score);
            Debug.Log ("new objective chk level complete");
            int level = PlayerPrefs.GetInt("Level");
            if (level > 0)
            {
                Application.LoadLevel("Game Over");
			}
		}
	}
    // Method use to Detect goat collision with on Level Objects

    public void goatCollidedWithObjectType(GameObject collisionObject)
    {

        string objTag;
 
            // Precondition: the colliding object has a parent. The kind is read from the parent's
            // tag, not from the object's own tag.
            objTag = collisionObject.transform.parent.tag;

        // Non-hunter kinds are passed on for every call; decreaseCountAccordingtoTag ignores tags
        // it has no case for and counts already at 0 or -1.
        if (objTag != "hunter_parent")
        {

           decreaseCountAccordingtoTag(objTag);
           // Only the child's own tag is cleared; the parent tag that selected the count is left
           // as it is.
           collisionObject.transform.tag = "Untagged";

        }
 

        else if (objTag.Equals("hunter_parent") && SoldierScript.soldierHitCounts == 1)
        {


			// Reached only for a hunter_parent hit while SoldierScript.soldierHitCounts is exactly
			// 1; the called method rechecks that value, lowers HunterCount if it is above 0 and
			// zeroes the counter.
			decreaseCountAccordingtoTag (objTag);

           
            collisionObject.transform.tag = "Untagged";

            // Zeroed again here so the counter is cleared even when HunterCount was already 0 and
            // the inner reset did not run.
            SoldierScript.soldierHitCounts = 0;

        }
    }

//initialize objective counts with there corresponding level
	void initilizeValuesPerLevel () {
		// Start only calls this for a saved level above 0.
		int level = PlayerPrefs.GetInt("Level");
			
			// Each case sets the target counts for its level and moves each used icon to the next
			// place slot. A level outside 1 to 15 matches no case and leaves every count at -1,
			// which checkLevelForComplete accepts at once.
			switch(level){

			case 1:
				HunterCount = 2;

                  HunterObjective.transform.position = place1.transform.position;
                 deerObjective.transform.position = place2.transform.position;
                
	
				break;
			case 2:
                   gorrilaCount = 1;
					zebraCount = 1;

                GorilaObjective.transform.position = place1.transform.position;
                zebraObjective.transform.position = place2.transform.position;
			
				break;
			case 3:
                beerCount = 1;
			
				wolfCount = 1;

                beerObjective.transform.position = place1.transform.position;
                wolfObjective.transform.position = place2.transform.position;
				break;

			case 4:

                deerCount = 1;
			
				FoxCount = 1;

                 deerObjective.transform.position = place1.transform.position;
                 FoxObjective.transform.position = place2.transform.position;
			
				break;

			case 5:
                hipoCount = 1;
		
				deerCount = 1;
			
				zebraCount = 1;

                hipoObjective.transform.position = place1.transform.position;
                deerObjective.transform.position = place2.transform.position;
                zebraObjective.transform.position = place3.transform.position;
			
				break;
			case 6:
                zebraCount = 1;
			
				wolfCount = 2;
			
				beerCount = 1;
			
				lionCount = 1;

                  zebraObjective.transform.position = place1.transform.position;
                  wolfObjective.transform.position = place2.transform.position;
                 beerObjective.transform.position = place3.transform.position;
                 lionObjective.transform.position = place4.transform.position;
			
				break;
			case 7:
                 deerCount = 2;
			
				elephantCount = 1;
			
				gorrilaCount = 1;

                deerObjective.transform.position = place1.transform.position;
                elephantObjective.transform.position = place2.transform.position;
                GorilaObjective.transform.position = place3.transform.position;

				break;
			case 8:
                 beerCount = 2;
			
				lionCount = 2;
			
				hipoCount = 1;
			
				wolfCount = 1;

                beerObjective.transform.position = place1.transform.position;
                lionObjective.transform.position = place2.transform.position;
                hipoObjective.transform.position = place3.transform.position;
                wolfObjective.transform.position = place4.transform.position;

			

				break;
			case 9:
                // Level 9 needs 2+2+2+1+1 = 8 kills across five kinds, filling place1 to place5.
                lionCount = 2;

				wolfCount = 2;
			
				cheetahCount = 2;
			
				pantherCount = 1;
			
				FoxCount = 1;

                lionObjective.transform.position = place1.transform.position;
                wolfObjective.transform.position = place2.transform.position;
                cheetaObjective.transform.position = place3.transform.position;
                pantherObjective.transform.position = place4.transform.position;
                FoxObjective.transform.position = place5.transform.position;

			
				break;

			case 10:
                pantherCount = 2;
			
				cheetahCount = 1;
			
				deerCount = 2;
			
				hipoCount = 1;

				FoxCount = 1;

                pantherObjective.transform.position = place1.transform.position;
                cheetaObjective.transform.position = place2.transform.position;
                deerObjective.transform.position = place3.transform.position;
                hipoObjective.transform.position = place4.transform.position;
				FoxObjective.transform.position = place5.transform.position;

				break;
			case 11:

                  lionCount = 1;
			
				deerCount = 2;
			
				wolfCount = 2;
			
				zebraCount = 2;
			
				cheetahCount = 1;

                 lionObjective.transform.position = place1.transform.position;
                 deerObjective.transform.position = place2.transform.position;
                 wolfObjective.transform.position = place3.transform.position;
                   zebraObjective.transform.position = place4.transform.position;
                   cheetaObjective.transform.position = place5.transform.position;
			
				break;
			case 12:
                 zebraCount = 3;
			
				gorrilaCount = 2;
			
				beerCount = 2;
			
				pantherCount = 1;
			
				wolfCount = 1;
			
				HunterCount = 1;

                 zebraObjective.transform.position = place1.transform.position;
                 GorilaObjective.transform.position = place2.transform.position;
                    beerObjective.transform.position = place3.transform.position;
                    pantherObjective.transform.position = place4.transform.position;
                    wolfObjective.transform.position = place5.transform.position;
                    HunterObjective.transform.position = place6.transform.position;
			
				break;
			case 13:
                  lionCount = 1;
			
				deerCount = 2;
			
				elephantCount = 1;
			
				wolfCount = 1;
			
				hipoCount = 1;
			
				FoxCount = 1;

                 lionObjective.transform.position = place1.transform.position;
                  deerObjective.transform.position = place2.transform.position;
                  elephantObjective.transform.position = place3.transform.position;
                      wolfObjective.transform.position = place4.transform.position;
                     hipoObjective.transform.position = place5.transform.position;
                     FoxObjective.transform.position = place6.transform.position;
			
				break;
			case 14:
                  cheetahCount = 1;
			
				lionCount = 2;
			
				deerCount = 1;
			
				beerCount = 2;

				zebraCount = 2;
			
				hipoCount = 1;
			
				HunterCount = 1;

                 cheetaObjective.transform.position = place1.transform.position;
                 lionObjective.transform.position = place2.transform.position;
                 deerObjective.transform.position = place3.transform.position;
                   beerObjective.transform.position = place4.transform.position;
                   zebraObjective.transform.position = place5.transform.position;
                  hipoObjective.transform.position = place6.transform.position;
                  HunterObjective.transform.position = place7.transform.position;
			
				break;
			case 15:
                // Level 15 needs 2+2+1+2+2+1+1 = 11 kills across seven kinds, filling place1 to
                // place7.
                gorrilaCount = 2;
			
				elephantCount = 2;
			
				deerCount = 1;
			
				beerCount = 2;
			
				zebraCount = 2;
			
				hipoCount = 1;
			
				HunterCount = 1;

                GorilaObjective.transform.position = place1.transform.position;
                elephantObjective.transform.position = place2.transform.position;
                deerObjective.transform.position = place3.transform.position;
                beerObjective.transform.position = place4.transform.position;
                zebraObjective.transform.position = place5.transform.position;
                hipoObjective.transform.position = place6.transform.position;
                    HunterObjective.transform.position = place7.transform.position;
			
				break;
			
			}

			// Copied after the switch so each total equals the level's starting count; kinds left
			// at -1 copy -1 as their total.
			totalzebraCount = zebraCount;
			totallionCount = lionCount;
			totalelephantCount = elephantCount;
			totalPantherCount = pantherCount;
			totalCheetahCount = cheetahCount;
			totaldeerCount = deerCount;
			totalhipoCount = hipoCount;
			totalwolfCount = wolfCount;
			totalbeerCount = beerCount;
			totalgorrilaCount = gorrilaCount;
			totalHunterCount = HunterCount;
			totalFoxCount = FoxCount;
			TotalSoldierCount = SoldierCount;
		}
  

    // uses to decrement Counts of Level Objectives
    void decreaseCountAccordingtoTag (string tag) {
		// Matches the tag string exactly; a tag with no case changes nothing. Each count stops at
		// 0, so extra hits on a finished kind are ignored, and kinds at -1 are never lowered.
		switch (tag) {
		case "zebra":{
			if (zebraCount > 0)
			{
					zebraCount--;
			}
			break;} 
		case "lion":
            {
               if (lionCount > 0)
			{
					lionCount--;
			}
				break;
            }

		case "elephent":
			if (elephantCount > 0)
			{
					elephantCount--;
			}

			break;
		case "panther":
            if (pantherCount > 0)
			{
					pantherCount--;
			}
			break;
		case "cheetah":
			if (cheetahCount > 0)
			{
					cheetahCount--;
			}
			break;
		case "hipo":
			if (hipoCount > 0)
			{
					hipoCount--;
			}
			break;
		case "deer":
			if (deerCount > 0)
			{
					deerCount--;
			}

			break;
		case "beer":
			if (beerCount > 0)
			{
					beerCount--;
			}

			break;
		case "wolf":
			if (wolfCount > 0)
			{
					wolfCount--;
			}
			break;
		case "gorila":
			if (gorrilaCount > 0)
			{
				gorrilaCount--;
			}


			break;
		// Hunters also need the soldier hit counter at exactly 1; here the counter is reset only
		// when a hunter is actually counted.
		case "hunter_parent":
			if (HunterCount > 0)
			{
				if (SoldierScript.soldierHitCounts == 1)
				{

					HunterCount--;
					   SoldierScript.soldierHitCounts = 0;
				}
			}
			break;
		case "fox":
			if (FoxCount > 0)
			{
					FoxCount--;
			}
			break;
		} 
	}

    // Complete Level and Level Up
    bool checkLevelForComplete () {
		// Every kind must be 0 (targets met) or -1 (not in this level); any positive count returns
		// false. Example, level 2 after one gorilla hit: gorrilaCount 0 but zebraCount 1, so false
		// until a zebra is hit.
		if (zebraCount == 0 || zebraCount == -1) {
			if (lionCount == 0 || lionCount == -1) {
				if (elephantCount == 0 || elephantCount == -1) {
					if (pantherCount == 0 || pantherCount == -1) {
						if (cheetahCount == 0 || cheetahCount == -1) {
							if (deerCount == 0 || deerCount == -1) {
								if (hipoCount == 0 || hipoCount == -1) {
									if (wolfCount == 0 || wolfCount == -1) {
										if (beerCount == 0 || beerCount == -1) {
											if (HunterCount == 0 || HunterCount == -1) {
												if (FoxCount == 0 || FoxCount == -1) {
													if (gorrilaCount == 0 || gorrilaCount == -1) {
														if (SoldierCount == 0 || SoldierCount == -1) {
                                                            // Writes the result flag and saves prefs before
                                                            // returning true; since Update calls this every
                                                            // frame, the write repeats until the scene changes.
                                                            PlayerPrefs.SetString("GameOver", "LevelComplete");
                                                            PlayerPrefs.Save();

                                                            return true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

    // uses to show selected objectives
    void setObjectiveIconsOnDialouge () {
		// Only kinds with a count of 0 or more are shown. The first display gives the target, e.g.
		// "x3" for three zebras; later displays give progress, e.g. total 3 with 1 remaining gives
		// "2/3".
		if (zebraCount >= 0) {
			zebraObjective.SetActive (true);
			if(firstDisplay){
                zebraObjective.GetComponentInChildren<TextMesh>().text = ("x" + zebraCount.ToString());
            }
            else{
                zebraObjective.GetComponentInChildren<TextMesh>().text = ((totalzebraCount - zebraCount).ToString() + "/" + totalzebraCount.ToString());
            }
		}
		if (lionCount >= 0) {
			lionObjective.SetActive (true);
			if(firstDisplay){
				lionObjective.GetComponentInChildren<TextMesh>().text = ("x" + lionCount.ToString());
			}
			else{
				lionObjective.GetComponentInChildren<TextMesh>().text = ((totallionCount - lionCount).ToString() + "/" + totallionCount.ToString());
			}

		}
		if (cheetahCount >= 0) {
			cheetaObjective.SetActive (true);
			if(firstDisplay){
				cheetaObjective.GetComponentInChildren<TextMesh>().text = ("x" + cheetahCount.ToString());
			}
			else{
				cheetaObjective.GetComponentInChildren<TextMesh>().text = ((totalCheetahCount - cheetahCount).ToString() + "/" + totalCheetahCount.ToString());
			}
		}
		if (pantherCount >= 0) {
			pantherObjective.SetActive (true);
			if(firstDisplay){
				pantherObjective.GetComponentInChildren<TextMesh>().text = ("x" + pantherCount.ToString());
			}
			else{
				pantherObjective.GetComponentInChildren<TextMesh>().text = ((totalPantherCount - pantherCount).ToString() + "/" + totalPantherCount.ToString());
			}
		}
		if (elephantCount >= 0) {
			elephantObjective.SetActive (true);
			if(firstDisplay){
				elephantObjective.GetComponentInChildren<TextMesh>().text = ("x" + elephantCount.ToString());
			}
			else{
				elephantObjective.GetComponentInChildren<TextMesh>().text = ((totalelephantCount - elephantCount).ToString() + "/" + totalelephantCount.ToString());
			}
		}
		if (deerCount >= 0) {
			deerObjective.SetActive (true);
			if(firstDisplay){
				deerObjective.GetComponentInChildren<TextMesh>().text = ("x" + deerCount.ToString());
			}
			else{
				deerObjective.GetComponentInChildren<TextMesh>().text = ((totaldeerCount - deerCount).ToString() + "/" + totaldeerCount.ToString());
			}
		}
		if (hipoCount >= 0) {
			hipoObjective.SetActive (true);
			if(firstDisplay){
				hipoObjective.GetComponentInChildren<TextMesh>().text = ("x" + hipoCount.ToString());
			}
			else{
				hipoObjective.GetComponentInChildren<TextMesh>().text = ((totalhipoCount - hipoCount).ToString() + "/" + totalhipoCount.ToString());
			}
		}
		if (wolfCount >= 0) {
			wolfObjective.SetActive (true);
			if(firstDisplay){
				wolfObjective.GetComponentInChildren<TextMesh>().text = ("x" + wolfCount.ToString());
			}
			else{
				wolfObjective.GetComponentInChildren<TextMesh>().text = ((totalwolfCount - wolfCount).ToString() + "/" + totalwolfCount.ToString());
			}
		}
		if (beerCount >= 0) {
			beerObjective.SetActive (true);
			if(firstDisplay){
				beerObjective.GetComponentInChildren<TextMesh>().text = ("x" + beerCount.ToString());
			}
			else{
				beerObjective.GetComponentInChildren<TextMesh>().text = ((totalbeerCount - beerCount).ToString() + "/" + totalbeerCount.ToString());
			}
		}
		if (gorrilaCount >= 0) {
			GorilaObjective.SetActive(true);
			if(firstDisplay){
				GorilaObjective.GetComponentInChildren<TextMesh>().text = ("x" + gorrilaCount.ToString());
			}
			else{
				GorilaObjective.GetComponentInChildren<TextMesh>().text = ((totalgorrilaCount - gorrilaCount).ToString()+ "/" + totalgorrilaCount.ToString());
			}
		}
		if (HunterCount >= 0) {
			HunterObjective.SetActive (true);
			if(firstDisplay){
				HunterObjective.GetComponentInChildren<TextMesh>().text = ("x" + HunterCount.ToString());
			}
			else{
                HunterObjective.GetComponentInChildren<TextMesh>().text = ((totalHunterCount - HunterCount).ToString() + "/" + totalHunterCount.ToString());
				// Opening the progress view also clears the soldier hit counter, so a hit recorded
				// before Help was pressed no longer lets a hunter count.
				SoldierScript.soldierHitCounts = 0;
			}
		}
		if (FoxCount >= 0) {
			FoxObjective.SetActive (true);
			if(firstDisplay){
				FoxObjective.GetComponentInChildren<TextMesh>().text = ("x" + FoxCount.ToString());
			}
			else{
				FoxObjective.GetComponentInChildren<TextMesh>().text = ((totalFoxCount - FoxCount).ToString() + "/" + totalFoxCount.ToString());
			}
		}
		if (SoldierCount >= 0) {
			SoldierObjective.SetActive (true);
			if(firstDisplay){
				SoldierObjective.GetComponentInChildren<TextMesh>().text = ("x" + SoldierCount.ToString());
			}
			else{
				SoldierObjective.GetComponentInChildren<TextMesh>().text = ((TotalSoldierCount - SoldierCount).ToString() + "/" + TotalSoldierCount.ToString());
			}
		}
	}


    // on Play Game Button Action
     void playGameButtonAction(GameObject obj)
    {
        // Starts play: shows Help, sets the flag to 1, starts the timer, hides the dialog and
        // unlocks the joystick. The argument is unused, which lets Start pass null.
        helpButton.SetActive(true);
		objective_chek = 1;
		gameTimer.SetActive (true);
        objectivesDialouge.SetActive(false);
        gamePlayScript.joyStick.GetComponent<JoyStick>().joystickEnabled = true;
    }

    // on Help Game Button Action
   	void helpGameButtonAction(GameObject obj){
        // Does nothing while the pause dialog is open.
        if (!pause_Dialog.activeInHierarchy)
        {
		objective_chek = 0;
            // From now on the dialog shows progress instead of starting counts; nothing in this
            // class sets the flag back to true.
            firstDisplay = false;
            objectivesDialouge.SetActive(true);
            gamePlayScript.joyStick.GetComponent<JoyStick>().joystickEnabled = false;
		// Refreshes the icon text from the current counts each time the dialog opens; the Play
		// button hides it again.
		setObjectiveIconsOnDialouge ();
        }
	}

    void OnDisable()
    {
        // Pairs with the subscription in Start, so a disabled or destroyed instance stops
        // receiving collisions.
        GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;

    }
   
}
