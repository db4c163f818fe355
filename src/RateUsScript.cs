/*
 * Asks for a rating after every gamesBetweenRateUs game overs, counting them in PlayerPrefs across
 * runs. With the value 3, the third and sixth calls of ShowRateUsWithChecks open the panel. Once
 * RateButton stores the rated flag, the panel stays closed. LaterButton just hides it.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour
{
    public static RateUsScript instance;
    public static string stringForRated = "RATED";
    public static string stringForGameOverCount = "GAME_OVER_COUNT";
    public GameObject rateUsPannel;
    public int gamesBetweenRateUs = 3;
    public string storeUrl = "https://play.google.com/store/apps/details?id=com.jalrira.wordRoller";

    void Awake()
    {
        instance = this;
    }

    public void ShowRateUs()
    {
        if (PlayerPrefs.GetInt(stringForRated) == 0)
        {
            rateUsPannel.SetActive(true);
        }
    }

    public void ShowRateUsWithChecks()
    {
        int count = PlayerPrefs.GetInt(stringForGameOverCount) + 1;
        PlayerPrefs.SetInt(stringForGameOverCount, count);
        if (count % gamesBetweenRateUs == 0)
        {
            ShowRateUs();
        }
    }

    public void RateButton()
    {
        PlayerPrefs.SetInt(stringForRated, 1);
        rateUsPannel.SetActive(false);
        Application.OpenURL(storeUrl);
    }

    public void LaterButton()
    {
        rateUsPannel.SetActive(false);
    }
}
