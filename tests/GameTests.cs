using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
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
    }

    [Fact]
    public void TappedLettersNarrowTheSearchAndOnlyAWholeWordLightsComplete()
    {
        ReadTextScript list = ReadTextScript.instance;
        Play("ca");
        Assert.Equal("ca", Wheel.currentString);
        Assert.Equal("c", Wheel.wordArray[0].sprite.name);
        Assert.StartsWith("ca", list.stringList[list.startInt]);
        Assert.StartsWith("ca", list.stringList[list.endInt]);
        Assert.False(list.stringList[list.startInt - 1].StartsWith("ca") || list.stringList[list.endInt + 1].StartsWith("ca"));
        Assert.False(Wheel.completeButton.enabled);
        Play("t");
        Assert.True(Wheel.completeButton.enabled);
        Play("c");
        Assert.True(list.isFound);
        Assert.False(Wheel.completeButton.enabled);
    }

    static ReadTextScript UseList(string words)
    {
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
        Assert.Equal(5, list.startInt);
        Assert.True(Wheel.completeButton.enabled);
        UseList("able about above");
        list.TestSherch("ablz");
        Assert.False(list.isFound);
    }
}
