/*
 * Keeps the run's score and the best score stored in PlayerPrefs under BEST_SCORE. It loads the
 * best on start and writes it as soon as the score passes it; GameOver copies both values into the
 * game-over texts.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreManager : MonoBehaviour {

    public static ScoreManager instance;
    public static string stringForBestScore = "BEST_SCORE";
    public Text bestScoreText;
    public Text scoreText;

    public Text bestScoreTextAtGameOver;
    public Text scoreTextAtGameOver;

    public int score;
    public int bestScore;


    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        // With no stored key the best starts at 0.
        if(PlayerPrefs.HasKey(stringForBestScore))
        {
            bestScore = PlayerPrefs.GetInt(stringForBestScore);
        }
        else
        {
            bestScore = 0;
        }
        UpdateScore();
        ShowBestScore();
	}

    void UpdateScore()
    {
        scoreText.text = score.ToString();
    }

    public void AddScore(int sc)
    {
        score += sc;
        UpdateScore();
        // The best is written immediately, so it is kept even if the run never reaches game over.
        if (score > bestScore)
        {
            UpdateBestScore();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void UpdateBestScore()
    {
        if(score>bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt(stringForBestScore,score);
        }
    }

    public void ShowBestScore()
    {
        bestScoreText.text = bestScore.ToString();
    }

    public void GameOver()
    {
        bestScoreTextAtGameOver.text = bestScore.ToString();
        scoreTextAtGameOver.text = score.ToString();
    }
}
