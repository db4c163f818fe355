/*
 * Runs the game end to end through Host and Engine, with a fresh start for each test. The
 * constructor points persistentDataPath at a new temp folder, clears the word-list singleton,
 * captures console output and starts the host. Dispose fails the test if anything reached
 * Debug.LogException, then deletes the folder. Play taps a word letter by letter, and the
 * assertions read the game's singletons, the captured output and the files the stubs write. Tests
 * run one at a time because persistentDataPath, the console writer and the singletons are static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// Holds all output since the constructor, start-up included, so a Contains check matches
    /// anything printed earlier in the test.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // A fresh folder gives empty prefs and log files, and PlayerPrefs rereads its values
        // whenever this path differs from the one it last loaded.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        ReadTextScript.instance = null;
        Console.SetOut(printed);
        Host.Start();
    }

    public void Dispose()
    {
        Assert.Empty(Debug.exceptions);
        Directory.Delete(Application.persistentDataPath, true);
    }

    static RotatorScript Wheel
    {
        get { return RotatorScript.instance; }
    }

    static void Play(string word)
    {
        foreach (char c in word)
        {
            // If no holder shows the letter, holder 0's sprite and its renderer's sprite are both
            // set to it, so any lowercase word can be tapped; letterList is indexed by c - 'a', so
            // 'q' gives 16.
            if (!Wheel.holderArray.Any(h => h.sprite.name == c.ToString()))
            {
                Wheel.holderArray[0].sprite = Wheel.holderArray[0].spriteRenderer.sprite = SpriteManager.instance.letterList[c - 'a'];
            }
            Host.Execute("tap " + c);
        }
    }

    [Fact]
    public void StartLoadsMainWithTheSortedWordListAndDealsTenLetters()
    {
        ReadTextScript list = ReadTextScript.instance;
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(Data.dataString.Split(' ').OrderBy(w => w, StringComparer.Ordinal), list.stringList);
        string[] letters = Wheel.holderArray.Select(h => h.sprite.name).ToArray();
        Assert.Equal(10, letters.Distinct().Count());
        Assert.True(letters.Count(l => "aeiou".Contains(l)) >= 2);
        Host.Execute("reload");
        Assert.Same(list, ReadTextScript.instance);
        Assert.Equal(Data.dataString.Split(' ').Length, list.stringList.Count);
        string words = Data.dataString;
        // A leading space makes Split give an empty first word, and the rebuilt list must still
        // equal the old one, so that entry is dropped; dataString is restored before the assert.
        Data.dataString = " " + words;
        ReadTextScript.instance = null;
        Host.Start();
        Data.dataString = words;
        Assert.Equal(list.stringList, ReadTextScript.instance.stringList);
    }

    [Fact]
    public void TappedLettersNarrowTheSearchAndOnlyAWholeWordLightsComplete()
    {
        ReadTextScript list = ReadTextScript.instance;
        Play("ca");
        Assert.Equal("ca", Wheel.currentString);
        Assert.Equal("c", Wheel.wordArray[0].sprite.name);
        // The window startInt..endInt must hold exactly the entries that start with "ca": both
        // ends match, and the entries just outside do not.
        Assert.StartsWith("ca", list.stringList[list.startInt]);
        Assert.StartsWith("ca", list.stringList[list.endInt]);
        Assert.False(list.stringList[list.startInt - 1].StartsWith("ca") || list.stringList[list.endInt + 1].StartsWith("ca"));
        // A bare prefix leaves complete off and the whole word "cat" turns it on; "catc" keeps
        // isFound true as the prefix of a longer word but turns complete off again.
        Assert.False(Wheel.completeButton.enabled);
        Play("t");
        Assert.True(Wheel.completeButton.enabled);
        Play("c");
        Assert.True(list.isFound);
        Assert.False(Wheel.completeButton.enabled);
    }

    static ReadTextScript UseList(string words)
    {
        // Swaps the words in place in the same list object, then reloads.
        ReadTextScript list = ReadTextScript.instance;
        list.stringList.Clear();
        list.stringList.AddRange(words.Split(' '));
        Host.Execute("reload");
        return list;
    }

    [Fact]
    public void SearchWindowKeepsToItsOwnEntries()
    {
        ReadTextScript list = UseList("abases abash abate abated abates abbess abbey");
        Play("abbess");
        Assert.True(list.isFound);
        // abbess is the sixth entry, so its window starts at 5; with "cat cat cats" the window for
        // "cats" starts past both duplicates, at 2.
        Assert.Equal(5, list.startInt);
        Assert.True(Wheel.completeButton.enabled);
        UseList("able about above");
        list.TestSherch("ablz");
        Assert.False(list.isFound);
        UseList("cat cat cats");
        list.TestSherch("cats");
        Assert.Equal(2, list.startInt);
        list.TestSherch("cqt");
        Assert.False(list.isFound);
    }

    static void EndGame()
    {
        // With ads off, the miss on "cq" cannot be rescued, and the wait lets the game over come
        // up.
        Host.Execute("ads none");
        Play("cq");
        Host.Execute("wait 3");
    }

    [Fact]
    public void TheWheelStepsFromSlotToSlotFasterAsStepsAddUp()
    {
        int Steps(float seconds)
        {
            // Counts the frames in which holder 0's target slot changes, advancing by
            // Time.deltaTime each frame.
            int steps = 0;
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                RotatorScript.PositionClass target = Wheel.holderArray[0].tragetPosAndColor;
                Engine.Frame();
                steps += target == Wheel.holderArray[0].tragetPosAndColor ? 0 : 1;
            }
            return steps;
        }
        int early = Steps(4);
        Steps(20);
        // The first 4 seconds must give 5 to 15 steps, and after 20 more seconds the next 4
        // seconds must give more.
        Assert.InRange(early, 5, 15);
        Assert.True(Steps(4) > early);
    }

    [Fact]
    public void CompletingASixLetterWordPlacesAndScoresItAndStartsANewWord()
    {
        Play("planet");
        Assert.False(Wheel.gameObject.activeSelf);
        Host.Execute("complete");
        Assert.Equal("9", ScoreManager.instance.scoreText.text);
        Assert.DoesNotContain("planet", ReadTextScript.instance.stringList);
        Assert.Contains("used:  y -2.0: planet", printed.ToString());
        Assert.Equal("", Wheel.currentString);
        Play("c");
        Assert.Equal("c", Wheel.currentString);
    }

    [Theory]
    [InlineData("cat", 3)]
    [InlineData("cats", 5)]
    [InlineData("catch", 7)]
    public void ScoreGrowsWithLength(string word, int score)
    {
        // Sets the word directly and presses complete, skipping taps and the search; the cases fit
        // 2 × length − 3, as does planet's 9 for six letters.
        Wheel.currentString = word;
        UIManager.instance.CompleteButton();
        Assert.Equal(score, ScoreManager.instance.score);
    }

    [Fact]
    public void TheBestScoreIsKeptAcrossRunsAndShown()
    {
        Play("cat");
        Host.Execute("complete");
        Assert.Equal("3", ScoreManager.instance.scoreText.text);
        ReadTextScript.instance = null;
        Host.Start();
        Assert.Equal("0", ScoreManager.instance.scoreText.text);
        Assert.Equal("3", ScoreManager.instance.bestScoreText.text);
    }

    [Fact]
    public void AMissWithAnAdReadyOffersARescueThatDropsTheLastLetter()
    {
        Play("caq");
        Assert.False(Wheel.gameObject.activeSelf);
        // After a miss, yes with a finished ad drops the missed letter and clears its slot; with
        // the ad skipped, yes ends the game instead.
        Assert.Equal(Color.red, Wheel.wordArray[2].color);
        Host.Execute("wait 1.2");
        Host.Execute("yes");
        Assert.Equal("ca", Wheel.currentString);
        Assert.True(Wheel.gameObject.activeSelf);
        Assert.Null(Wheel.wordArray[2].sprite);
        Host.Execute("ads skipped");
        Play("q");
        Host.Execute("wait 1.2");
        Host.Execute("yes");
        Assert.True(ScoreManager.instance.scoreTextAtGameOver.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AMissWithNoAdEndsTheGame()
    {
        EndGame();
        // The Analytics stub writes through Debug.Log, so the game-over event is read from
        // log.txt.
        Assert.Contains("Analytics gameOver: Score=0, BestScore=0", File.ReadAllText(Debug.logPath));
        Assert.Equal(1, PlayerPrefs.GetInt(RateUsScript.stringForGameOverCount));
        Assert.Equal(Wheel.useWordManagerGameOverTraget.position, UseWordManager.instance.transform.position);
        Assert.Equal("0", ScoreManager.instance.scoreTextAtGameOver.text);
        Assert.Contains("GAME OVER  score 0  best 0\nbuttons: restart share leaderboard screenshot ok", printed.ToString());
    }

    [Fact]
    public void RateUsOpensTheStorePageOnceAndLaterCloses()
    {
        RateUsScript.instance.ShowRateUs();
        Host.Execute("later");
        Assert.False(RateUsScript.instance.rateUsPannel.activeSelf);
        RateUsScript.instance.ShowRateUs();
        Host.Execute("rate");
        Assert.Contains("(browser opens) " + RateUsScript.instance.storeUrl, printed.ToString());
        RateUsScript.instance.ShowRateUs();
        Assert.False(RateUsScript.instance.rateUsPannel.activeSelf);
    }

    [Fact]
    public void RestartPutsUsedWordsBackAndReloadDoesNot()
    {
        int cat = ReadTextScript.instance.stringList.IndexOf("cat");
        Play("cat");
        Host.Execute("complete");
        // reload neither brings back a completed word nor keeps the score, while restart after a
        // game over puts cat back at its old index.
        Host.Execute("reload");
        Assert.DoesNotContain("cat", ReadTextScript.instance.stringList);
        Assert.Equal("0", ScoreManager.instance.scoreText.text);
        EndGame();
        Host.Execute("restart");
        Assert.Equal(cat, ReadTextScript.instance.stringList.IndexOf("cat"));
        Assert.True(Wheel.gameObject.activeSelf);
    }

    [Fact]
    public void TheLeaderboardShowsTheReportedBest()
    {
        Play("cat");
        Host.Execute("complete");
        Play("cq");
        Host.Execute("wait 1.2");
        Host.Execute("no");
        Host.Execute("leaderboard");
        Assert.Contains("(leaderboard) best_score: best 3", printed.ToString());
    }

    [Fact]
    public void ShareHandsTheTextToTheShareSheet()
    {
        EndGame();
        Host.Execute("share");
        Assert.Contains("(share sheet) Share With your friends: Hey!", printed.ToString());
    }

    [Fact]
    public void AScreenshotIsSavedLoadedBackAndShownAtItsSize()
    {
        EndGame();
        // 320x512 must be the size read back from the saved PNG when it is loaded.
        Host.Execute("screenshot");
        Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "gallery")));
        Assert.Contains("screenshot shown: 320x512", printed.ToString());
    }

    [Fact]
    public void TypedWordsArePlacedWrappingLinesAndScrolling()
    {
        for (int i = 0; i < 6; i++)
        {
            Host.Execute("ok planet");
        }
        Assert.Contains("used:  y -2.0: planet planet | y -2.6: planet planet | y -3.2: planet planet\n", printed.ToString());
        Host.Execute("ok planet");
        Host.Execute("wait 4");
        Assert.Contains("used:  y -1.4: planet planet | y -2.0: planet planet | y -2.6: planet planet | y -3.2: planet", printed.ToString());
        for (int i = 0; i < 4; i++)
        {
            Host.Execute("ok planet");
        }
        Host.Execute("wait 4");
        // The twelfth word ends the last line, and C4t is shown as c?t.
        UseWordManager.instance.input.text = "C4t";
        UseWordManager.instance.OkButton();
        Assert.Contains("used:  y -0.2: planet planet | y -0.8: planet planet | y -1.4: planet planet | y -2.0: planet planet | y -2.6: planet planet | y -3.2: planet c?t\n", Host.Show());
    }

    [Fact]
    public void SearchGivesTheWindowOfAPrefix()
    {
        Host.Execute("search cat");
        Assert.Contains("window 131..133 (cat .. cats), isFound True", printed.ToString());
    }

    [Fact]
    public void BackQuits()
    {
        Host.Execute("back");
        Assert.True(Engine.quit);
    }
}
