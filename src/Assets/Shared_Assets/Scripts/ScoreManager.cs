/*
 * Keeps the run score, best score, run gems and total gems, and stores them in PlayerPrefs. Init
 * resets everything, then loads only the best score for game scenes 0 and 1, or also continues the
 * saved score in other scenes. Total gems are loaded in every case.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    private int score;
    private int bestScore;
    private int gems;
    private int totalGems;
    public bool isNewBestScore;

    private void Awake()
    {
        instance = this;
    }
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }
    public int BestScore
    {
        get
        {
            return bestScore;
        }
        set
        {
            bestScore = value;
        }
    }
    public int Gems
    {
        get
        {
            return gems;
        }
        set
        {
            gems = value;
        }
    }
    public int TotalGems
    {
        get
        {
            return totalGems;
        }
        set
        {
            totalGems = value;
        }
    }
    public void Init()
    {
        BestScore = 0;
        Score = 0;
        TotalGems = 0;
        Gems = 0;
        isNewBestScore = false;
        if (GameManager.instance.gameScene == 0 || GameManager.instance.gameScene == 1)
        {
            BestScore = PlayerPrefs.GetInt("bestScore");
        }
        else
        {
            Score = PlayerPrefs.GetInt("score");
            BestScore = PlayerPrefs.GetInt("bestScore");
            TotalGems = PlayerPrefs.GetInt("totalGems");
        }
        TotalGems = PlayerPrefs.GetInt("totalGems");
    }
    public void ScoreUpdate(int score)
    {
        Score += score;
        // Compared with the best score loaded in Init: with a best of 50, a score of 48 plus 5
        // saves 53 as both score and best.
        if (Score > BestScore)
        {
            isNewBestScore = true;
            PlayerPrefs.SetInt("score", Score);
            PlayerPrefs.SetInt("bestScore", Score);
        }
        PlayerPrefs.SetInt("score", Score);
    }
    public void GemUpdate(int gem)
    {
        // Gems counts only this run, while TotalGems is the persisted balance.
        Gems += gem;
        TotalGems += gem;
        PlayerPrefs.SetInt("totalGems", TotalGems);
    }
    /// <summary>
    /// Spends only when the balance covers the price: 30 gems and a price of 25 leave 5 and return
    /// true, while a price of 40 changes nothing and returns false.
    /// </summary>
    public bool PricePaid(int price)
    {
        if (TotalGems >= price)
        {
            TotalGems -= price;
            PlayerPrefs.SetInt("totalGems", TotalGems);
            return true;
        }
        return false;
    }
}
