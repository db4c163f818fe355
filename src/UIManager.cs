/*
 * Handles the buttons around a run: completing a word, the save-me choice, restart, leaderboard,
 * sharing and screenshots. CompleteButton scores the typed word, moves it from ReadTextScript's
 * list into its used list along with its index, and starts a new word. RestartButton puts the used
 * words back before reloading, so each word can be completed once per run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

    public static UIManager instance;
    public GameObject saveMePannel;
    public Image screenShotImg;

    /// <summary>
    /// Texture of the screenshot currently shown, kept so the next load can destroy it.
    /// </summary>
    Texture2D img;
    

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SaveMeActive()
    {
        saveMePannel.SetActive(true);
    }

    public void CompleteButton()
    {
        
        AudioSource.PlayClipAtPoint(RotatorScript.instance.wordCompleteClip, Vector3.zero);
        UseWordManager.instance.InstatiateNewString(RotatorScript.instance.currentString);
        Scoring(RotatorScript.instance.currentString.Length);
        int pos = ReadTextScript.instance.stringList.IndexOf(RotatorScript.instance.currentString);
        ReadTextScript.instance.stringList.RemoveAt(pos);
        ReadTextScript.instance.usedStringList.Add(new StringAndPosList(RotatorScript.instance.currentString,pos));
        RotatorScript.instance.StartNewWord();
    }

    /// <summary>
    /// Points by length: 3 letters give 3, 4 give 5, 5 give 7 and 6 give 9; any other length scores
    /// nothing.
    /// </summary>
    void Scoring(int length)
    {
        switch (length)
        {
            case 3: ScoreManager.instance.AddScore(3);
                break;
            case 4: ScoreManager.instance.AddScore(5);
                break;
            case 5: ScoreManager.instance.AddScore(7);
                break;
            case 6: ScoreManager.instance.AddScore(9);
                break;
        }
    }

    public void SaveMeYesButton()
    {
        saveMePannel.SetActive(false);
        AdsManager.instance.ShowRewardedAd();
    }

    public void SaveMeNoButton()
    {
        saveMePannel.SetActive(false);
        // Declining may show an interstitial two times in three before game over.
        if(Random.Range (0,3)>0)
        AdsManager.ShowInterstial();
        RotatorScript.instance.GameOver();
    }

    public void RestartButton()
    {
        // Reinserting in reverse removal order restores the list, because each saved index was
        // taken after the earlier removals. Example: removing cat at 5, then dog at 7, is undone
        // by inserting dog at 7, then cat at 5.
        for (int i = ReadTextScript.instance.usedStringList.Count - 1; i >= 0; i--)
        {
            ReadTextScript.instance.stringList.Insert(ReadTextScript.instance.usedStringList[i].pos, ReadTextScript.instance.usedStringList[i].str);
        }
        ReadTextScript.instance.usedStringList.Clear();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LeadersBoardButton()
    {
        GooglePlayServiceManager.instance.ShowLeadersBoard();
    }

    public void ShareButton()
    {
        AndroidSocialGate.StartShareIntent("Share With your friends", "Hey! This is awesome game you have to checkout this game\nhttps://play.google.com/store/apps/details?id=com.jalrira.wordRoller",string.Empty);
    }

    public void TakeScreenShot()
    {
        
        // The handler unsubscribes itself after one result, so each request is handled once.
        AndroidCamera.instance.OnImageSaved += OnImageSaved;
        AndroidCamera.instance.SaveScreenshotToGallery("Screenshot");
        
    }

    void OnImageSaved(GallerySaveResult result)
    {
        AndroidCamera.instance.OnImageSaved -= OnImageSaved;
        StartCoroutine(CaptureScreenShot(result.imagePath));
    }

    IEnumerator CaptureScreenShot(string path)
    {
        // Loads the saved file and waits for it; on error nothing is shown, but the request is
        // disposed either way.
        WWW imgfile = new WWW(path);
        yield return imgfile;

        if (imgfile.error == null)
        {
            // The initial size is replaced by the loaded image's own size. Pixels per unit is 1,
            // with the pivot at the bottom-left. The previous screenshot's sprite and texture go.
            if (img != null)
            {
                Destroy(screenShotImg.sprite);
                Destroy(img);
            }
            img = new Texture2D(80*2, 128*2, TextureFormat.RGB24, false);
            imgfile.LoadImageIntoTexture(img);
            Rect rec = new Rect(0, 0, img.width, img.height);
            screenShotImg.sprite = Sprite.Create(img, rec, new Vector2(0, 0), 1);
            screenShotImg.gameObject.SetActive(true);
        }
        imgfile.Dispose();
    }

}
