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
}
