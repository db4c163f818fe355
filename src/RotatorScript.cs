/*
 * Runs a vertical reel of letter holders that glide through a ring of slot positions and speed up
 * over time, and builds a word one letter per tap. TouchContol passes in the tapped holder; Stop
 * snaps the reel, appends that holder's letter to currentString and asks ReadTextScript to narrow
 * its window at the current slot index. A match continues with fresh letters, or from three
 * letters on enables the complete button when the typed letters form a whole listed word. A miss
 * ends the word and leads to the save-me panel or to game over. StartNewWord resets both the reel
 * and the shared search window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class RotatorScript : MonoBehaviour {

    [System.Serializable]
    public class HolderClass
    {
        public Transform myGObject;
        /// <summary>
        /// The slot this holder is currently moving toward; its place in positionsArray decides the
        /// next slot.
        /// </summary>
        public PositionClass tragetPosAndColor;
        public SpriteRenderer spriteRenderer;
        /// <summary>
        /// The letter this holder shows; Stop reads the picked letter from here, not from the
        /// renderer.
        /// </summary>
        public Sprite sprite;
    }

    [System.Serializable]
    public class PositionClass
    {
        public Transform trans;
        public Color color = new Color();
    }

    public static RotatorScript instance;
    public GameObject[] disableObjectInGameOver;
    public GameObject[] enableObjectInGameOver;
    public GameObject useWordManagerGO;
    public Transform useWordManagerGameOverTraget;
    public Button completeButton;
    public Text completeText;
    public Text playerText;
    public string currentString;
    /// <summary>
    /// Completed slot steps since the last speed-up.
    /// </summary>
    public int rotationCount;
    public HolderClass[] holderArray;
    /// <summary>
    /// Slots in cycling order; a holder moves from each slot to the next, and past the last one it
    /// jumps back to slot 0 and heads for slot 1.
    /// </summary>
    public List<PositionClass> positionsArray = new List<PositionClass>();
    public float rotateRate;
    public float increaseInterval;
    public float increaseRate;
    public float colorLerbRate;
    public bool isRotate;
    public SpriteRenderer[] wordArray;
    public Color waitingColor;
    public Color completeColor;
    /// <summary>
    /// Index of the word slot being filled; while a word is in progress it matches the number of
    /// accepted letters.
    /// </summary>
    int currentIndexOfWordArray;
    BoxCollider colliderBox;
    /// <summary>
    /// Current lerp speed; each letter starts at rotateRate, and the speed grows by increaseRate.
    /// </summary>
    float rotateRatePrivate;
    public Transform center;
    public AudioSource audio;
    public AudioClip letterCyclingClip;
    public AudioClip notAWordClip;
    public AudioClip wordCompleteClip;
    public AudioClip selectALetterClip;



    /// <summary>
    /// The last instance to wake becomes the shared one, so a reloaded scene rebinds it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        StartNewWord();
        isRotate = true;
        colliderBox = GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {

        if (isRotate)
        {
            Rotate();
        }

	}

    /// <summary>
    /// Each frame, holders lerp only their y position and y scale toward the target slot, with x
    /// and z copied straight from it. Colour lerps by the fixed factor colorLerbRate rather than by
    /// elapsed time.
    /// </summary>
    void Rotate()
    {
        for (int i = 0; i < holderArray.Length;i++ )
        {
            holderArray[i].myGObject.position = new Vector3(holderArray[i].tragetPosAndColor.trans.position.x, Mathf.Lerp(holderArray[i].myGObject.position.y,holderArray[i].tragetPosAndColor.trans.position.y,Time.deltaTime * rotateRatePrivate),holderArray[i].tragetPosAndColor.trans.position.z);
            holderArray[i].myGObject.localScale = new Vector3(holderArray[i].tragetPosAndColor.trans.localScale.x, Mathf.Lerp(holderArray[i].myGObject.localScale.y,holderArray[i].tragetPosAndColor.trans.localScale.y,Time.deltaTime * rotateRatePrivate),holderArray[i].tragetPosAndColor.trans.localScale.z);

            holderArray[i].spriteRenderer.color = Color.Lerp(holderArray[i].spriteRenderer.color,holderArray[i].tragetPosAndColor.color,colorLerbRate);

        }

        // Holder 0 paces the whole reel: once it is within 0.1 of its target y, every holder snaps
        // to its target and takes the next slot as its new target.
        if (Mathf.Abs(holderArray[0].myGObject.position.y - holderArray[0].tragetPosAndColor.trans.position.y) < 0.1f)
        {
            rotationCount++;
            
            // The cycling clip starts only when nothing else is playing, so it does not cut off a
            // pick sound.
            if (!audio.isPlaying)
            {
                audio.clip = letterCyclingClip;
                audio.Play();
            }
            for (int i = 0; i < holderArray.Length; i++)
            {
                holderArray[i].myGObject.position = holderArray[i].tragetPosAndColor.trans.position;
                holderArray[i].myGObject.localScale = holderArray[i].tragetPosAndColor.trans.localScale;
                holderArray[i].spriteRenderer.color = holderArray[i].tragetPosAndColor.color;
                int currntLoc = positionsArray.IndexOf(holderArray[i].tragetPosAndColor);
                currntLoc++;
                if (currntLoc>= positionsArray.Count)
                {
                    holderArray[i].myGObject.position = positionsArray[0].trans.position;
                    holderArray[i].myGObject.localScale = positionsArray[0].trans.localScale;
                    holderArray[i].spriteRenderer.color = positionsArray[0].color;
                    holderArray[i].tragetPosAndColor = positionsArray[1];
                }
                else
                {
                    holderArray[i].tragetPosAndColor = positionsArray[currntLoc];
                }
            }
        }

        // With increaseInterval 3, the 31st step since the last reset adds increaseRate and
        // restarts the count.
        if (rotationCount > increaseInterval*10)
        {
            rotateRatePrivate += increaseRate;
            rotationCount = 0;
        }
    }


    /// <summary>
    /// Resets the board for a new word: every word slot shows the placeholder and holder i returns
    /// to slot i, so positionsArray needs at least as many slots as there are holders.
    /// </summary>
    public void StartNewWord()
    {
        playerText.color = waitingColor;
        completeText.color = waitingColor;

        currentIndexOfWordArray = 0;
        completeButton.enabled = false;
        gameObject.SetActive(true);

        rotateRatePrivate = rotateRate;
        transform.position = wordArray[currentIndexOfWordArray].transform.position;
        foreach(SpriteRenderer tempSR in wordArray)
        {
            tempSR.sprite = SpriteManager.instance.questionMark;
        }

        for (int i = 0; i < holderArray.Length;i++ )
        {
            wordArray[currentIndexOfWordArray].sprite = null;
            holderArray[i].tragetPosAndColor = positionsArray[i];
            holderArray[i].myGObject.position = holderArray[i].tragetPosAndColor.trans.position;
            holderArray[i].myGObject.localScale = holderArray[i].tragetPosAndColor.trans.localScale;
            holderArray[i].spriteRenderer.sprite = holderArray[i].sprite;
        }
        // The window has to cover the whole list again, because SherchStart and SherchEnd only
        // narrow the current one.
        ReadTextScript.instance.startInt = 0;
        ReadTextScript.instance.endInt = ReadTextScript.instance.stringList.Count - 1;
        currentString = string.Empty;

        RefereshLetter();
    }

    /// <summary>
    /// If the tapped holder is at or above center, holders snap to the slots they were heading for;
    /// otherwise each snaps to the slot before its target, not below slot 0.
    /// </summary>
    public void Stop(Transform trans)
    {
        if (center.position.y <= trans.position.y)
        {
            for (int i = 0; i < holderArray.Length; i++)
            {
                holderArray[i].myGObject.position = holderArray[i].tragetPosAndColor.trans.position;
                holderArray[i].myGObject.localScale = holderArray[i].tragetPosAndColor.trans.localScale;
                holderArray[i].spriteRenderer.color = holderArray[i].tragetPosAndColor.color;
            }
        }
        else
        {
            for (int i = 0; i < holderArray.Length; i++)
            {
                int currntLoc = positionsArray.IndexOf(holderArray[i].tragetPosAndColor);
                if(currntLoc>0)
                    currntLoc--;
                holderArray[i].myGObject.position = positionsArray[currntLoc].trans.position;
                holderArray[i].myGObject.localScale = positionsArray[currntLoc].trans.localScale;
                holderArray[i].spriteRenderer.color = positionsArray[currntLoc].color;
            }
        }

        Sprite clickedSprite = null;
        foreach (HolderClass hc in holderArray)
        {
            if (hc.myGObject == trans)
            {
                clickedSprite = hc.sprite;
                if (SpriteManager.instance.letterList.Contains(clickedSprite))
                {
                    int letterIndex = SpriteManager.instance.letterList.IndexOf(clickedSprite);
                    // The sprite's list index becomes a lowercase letter by adding 97: index 0
                    // gives 'a' and index 2 gives 'c'. The search then runs at
                    // currentIndexOfWordArray, the position of the letter just added.
                    currentString += System.Convert.ToChar(letterIndex + 97);
                    ReadTextScript.instance.SherchStart(currentString, ReadTextScript.instance.startInt, ReadTextScript.instance.endInt, currentIndexOfWordArray);
                    ReadTextScript.instance.SherchEnd(currentString, ReadTextScript.instance.startInt, ReadTextScript.instance.endInt, currentIndexOfWordArray);
                }
            }
        }

        wordArray[currentIndexOfWordArray].sprite = clickedSprite;
       
        if (ReadTextScript.instance.isFound )
        {
            audio.Stop();
            audio.clip = selectALetterClip;
            audio.Play();

            wordArray[currentIndexOfWordArray].color = waitingColor;
            // From the third letter on, the word counts as complete when the first entry of the
            // narrowed window has exactly as many letters as were typed. Every entry in the window
            // matched each typed position, so that entry is the typed word.
            if (currentIndexOfWordArray >= 2 && (ReadTextScript.instance.stringList[ReadTextScript.instance.startInt].Length == currentIndexOfWordArray + 1) )
            {
                for (int i = 0; i <= currentIndexOfWordArray;i++)
                {
                    wordArray[i].color = completeColor;
                }
                playerText.color = completeColor;
                completeText.color = completeColor;
                completeButton.enabled = true;
            }
            else
            {
                playerText.color = waitingColor;
                completeText.color = waitingColor;
                completeButton.enabled = false;
            }
        }
        else
        {
            // Miss: typed slots turn red, later slots are cleared and the reel hides. With an ad
            // ready, the save-me panel opens after 1 second; otherwise an interstitial may show
            // after 0.5 seconds and game over follows at 2.5. The return comes before the index
            // advances.
            AudioSource.PlayClipAtPoint(notAWordClip,Vector3.zero,1.0f);
            for (int i = 0; i < wordArray.Length;i++ )
            {
                if (i <= currentIndexOfWordArray)
                {
                    wordArray[i].color = Color.red;
                }
                else
                {
                    wordArray[i].sprite = null;
                }
            }
            gameObject.SetActive(false);
            playerText.color = Color.red;
            if (AdsManager.instance.isReady)
            {
                
                Invoke("ActivateSaveMe", 1.0f);
            }
            else
            {
                Invoke("ShowInterstial",0.5f);
                Invoke("GameOver", 2.5f);
            }
            return;
            
            
        }
        // The index stops at 6, so a word has at most six letters and wordArray needs at least six
        // slots; at 6 the reel hides and only completing remains.
        if (currentIndexOfWordArray < 6)
            currentIndexOfWordArray++;

        if (currentIndexOfWordArray < 6)
        {
            RefereshLetter();
            // This object's BoxCollider is off for half a second while the reel moves to the next
            // word slot; RestetCollider turns it back on.
            colliderBox.enabled = false;
            transform.position = wordArray[currentIndexOfWordArray].transform.position;
            Invoke("RestetCollider", 0.5f);
            rotateRatePrivate = rotateRate;
            rotationCount = 0;
            wordArray[currentIndexOfWordArray].sprite = null;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void ActivateSaveMe()
    {
        UIManager.instance.SaveMeActive();
    }

    void RestetCollider()
    {
        colliderBox.enabled = true;
    }

    /// <summary>
    /// Gives each holder a different random letter by drawing without replacement from a copy of
    /// letterList, so letterList needs at least as many sprites as there are holders.
    /// </summary>
    void RefereshLetter()
    {
        List<Sprite> workingCopy = new List<Sprite>();
        foreach(Sprite letterSprite in SpriteManager.instance.letterList)
        {
            workingCopy.Add(letterSprite);
        }
        foreach(HolderClass hc in holderArray)
        {
            int tempRand = Random.Range(0, workingCopy.Count);
            hc.spriteRenderer.sprite = workingCopy[tempRand];
            hc.sprite = workingCopy[tempRand];
            workingCopy.RemoveAt(tempRand);
        }
        // Then at least two holders must show one of the letters at indices 0, 4, 8, 14 and 20,
        // which the index + 97 conversion in Stop turns into a, e, i, o and u. The count stops at
        // 2.
        SpriteManager spriteManager = SpriteManager.instance;
        int hits = 0;
        foreach (HolderClass hc in holderArray)
                {
                    if (hc.sprite == spriteManager.letterList[0]
                  || hc.sprite == spriteManager.letterList[4]
                  || hc.sprite == spriteManager.letterList[8]
                  || hc.sprite == spriteManager.letterList[14]
                  || hc.sprite == spriteManager.letterList[20])
                    {
                        hits++;
                        if (hits >= 2)
                        {
                            break;
                        }
                    }
                }

        // Each pass picks a random holder among the first 10 that shows none of those five, then a
        // random one of the five that no holder shows, and swaps it in; holderArray therefore
        // needs at least 10 entries.
        while (hits < 2)
        {
            int rand;
            do
            {
                rand = Random.Range(0, 10);
                
            } while (holderArray[rand].sprite == spriteManager.letterList[0]
                  || holderArray[rand].sprite == spriteManager.letterList[4]
                  || holderArray[rand].sprite == spriteManager.letterList[8]
                  || holderArray[rand].sprite == spriteManager.letterList[14]
                  || holderArray[rand].sprite == spriteManager.letterList[20]);

            Sprite rndSprite = null;
            while (true)
            {
                int r = Random.Range(0, 5);
                switch (r)
                {
                    case 0: rndSprite = spriteManager.letterList[0];
                        break;
                    case 1: rndSprite = spriteManager.letterList[4];
                        break;
                    case 2: rndSprite = spriteManager.letterList[8];
                        break;
                    case 3: rndSprite = spriteManager.letterList[14];
                        break;
                    case 4: rndSprite = spriteManager.letterList[20];
                        break;
                }
                int i;
                for (i=0; i < holderArray.Length; i++)
                {
                    if (holderArray[i].sprite == rndSprite)
                    {
                        break;
                    }
                }
                if (i == holderArray.Length)
                {
                    break;
                }
                
            }
            hits++;
            
            holderArray[rand].sprite = rndSprite;
            holderArray[rand].spriteRenderer.sprite = holderArray[rand].sprite;
            
        }
    }

    /// <summary>
    /// Ends the run and sends an analytics event with score and best. When the score equals or
    /// beats the best, it goes to the leaderboard and the rating prompt shows two times in three.
    /// Finally the game-over objects switch on and the play objects off.
    /// </summary>
    public void GameOver()
    {
        RateUsScript.instance.ShowRateUsWithChecks();
        string eventName = "gameOver";
        Dictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("Score", ScoreManager.instance.score);
        eventValues.Add("BestScore", ScoreManager.instance.bestScore);
        Analytics.CustomEvent(eventName, eventValues);
        if (ScoreManager.instance.score >= ScoreManager.instance.bestScore)
        {
            GooglePlayServiceManager.instance.UpdateScore(ScoreManager.instance.score);
            if (Random.Range(0, 3) > 0)
            {
                RateUsScript.instance.ShowRateUs();
            }
        }
        useWordManagerGO.transform.position = useWordManagerGameOverTraget.position;
        ScoreManager.instance.GameOver();
        foreach (GameObject go in enableObjectInGameOver)
            go.SetActive(true);
        foreach (GameObject go in disableObjectInGameOver)
            go.SetActive(false);
        
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so 0 comes up one time in three.
    /// </summary>
    void ShowInterstial()
    {
        if(Random.Range(0,3) == 0)
        AdsManager.ShowInterstial();
    }

    /// <summary>
    /// Resumes after a continue: typed slots return to the waiting colour, later slots to the
    /// placeholder, and the rejected last letter is cut from currentString. The slot index did not
    /// advance on the miss, so the same slot is filled again.
    /// </summary>
    public void SaveMe()
    {
        for (int i = 0; i < wordArray.Length; i++)
        {
            if (i <= currentIndexOfWordArray)
            {
                wordArray[i].color = waitingColor;
            }
            else
            {
                wordArray[i].sprite = SpriteManager.instance.questionMark;
            }
        }
        string tempString = currentString;
        currentString = string.Empty;
        for (int i = 0; i < tempString.Length - 1; i++)
        {
            currentString = currentString + tempString[i];
        }
        playerText.color = waitingColor;

        wordArray[currentIndexOfWordArray].sprite = null;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Declined continue: the same interstitial chance as a plain miss, then game over at once.
    /// </summary>
    public void SaveMeFailed()
    {
        ShowInterstial();
        GameOver();
    }

 
}
