/*
 * Builds the two scenes in code. Register adds them in order, so "start" is level 0, which Host
 * loads first, and "main" is level 1, which Host.Show reads. BuildStart only adds the loader and
 * the word list. BuildMain makes the camera, letter sprites, the wheel with its places and
 * holders, word slots, score texts, panels and buttons, the used-word template and the service
 * objects, and wires each into the fields of the scripts that use it. Each button's name is the
 * word Host takes as the command to press it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The two scenes, built in code as the scene files would build them.
public static class Scenes
{
    /// <summary>
    /// Kept static so Host.Taken can read the touch centre without searching for the object.
    /// </summary>
    public static TouchContol touch;

    public static void Register()
    {
        Engine.scenes.Add(new KeyValuePair<string, Action>("start", BuildStart));
        Engine.scenes.Add(new KeyValuePair<string, Action>("main", BuildMain));
    }

    static void BuildStart()
    {
        new GameObject("loader").AddComponent<LoadGamePlayScene>();
        new GameObject("wordList").AddComponent<ReadTextScript>();
    }

    static void BuildMain()
    {
        // At z -10 with size 8 the camera sees 16 units of height, so the places at y 5 to -5 fit.
        // On the 512-pixel screen, one pixel is 0.03125 units.
        Camera camera = Child(null, "camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        camera.orthographicSize = 8;
        SpriteManager sprites = new GameObject("sprites").AddComponent<SpriteManager>();
        for (char c = 'a'; c <= 'z'; c++)
        {
            sprites.letterList.Add(new Sprite(c.ToString()));
        }
        sprites.questionMark = new Sprite("?");

        touch = new GameObject("touch").AddComponent<TouchContol>();
        GameObject wheelObject = new GameObject("wheel");
        wheelObject.tag = "Rotator";
        // The 1 by 11 box spans y -5.5 to 5.5 around the wheel's position. A tap at the centre,
        // the point Host aims at, therefore falls inside it.
        wheelObject.AddComponent<BoxCollider>().size = new Vector3(1, 11, 1);
        wheelObject.AddComponent<AudioSource>();
        RotatorScript wheel = wheelObject.AddComponent<RotatorScript>();
        wheel.center = Child(wheelObject, "center", Vector3.zero).transform;
        // Eleven places run from y 5 down to -5. Index 5 sits at the centre at full alpha, and the
        // rest at 0.4.
        for (int i = 0; i < 11; i++)
        {
            RotatorScript.PositionClass place = new RotatorScript.PositionClass();
            place.trans = Child(wheelObject, "place" + i, new Vector3(0, 5 - i, 0)).transform;
            place.color = new Color(1, 1, 1, i == 5 ? 1 : 0.4f);
            wheel.positionsArray.Add(place);
        }
        wheel.holderArray = new RotatorScript.HolderClass[10];
        touch.holderArray = new Transform[10];
        // There are ten holders for eleven places. Each holder's Transform is shared by the
        // wheel's array and the touch control's array, so both see the same positions.
        for (int i = 0; i < 10; i++)
        {
            GameObject holder = Child(wheelObject, "holder" + i, Vector3.zero);
            wheel.holderArray[i] = new RotatorScript.HolderClass();
            wheel.holderArray[i].myGObject = touch.holderArray[i] = holder.transform;
            wheel.holderArray[i].spriteRenderer = holder.AddComponent<SpriteRenderer>();
        }
        touch.centerTrans = wheel.center;
        wheel.rotateRate = 5;
        wheel.increaseInterval = 1;
        wheel.increaseRate = 1;
        wheel.colorLerbRate = 0.2f;
        wheel.waitingColor = Color.white;
        wheel.completeColor = new Color(0, 1, 0);
        wheel.letterCyclingClip = new AudioClip("cycling", 0.3f);
        wheel.notAWordClip = new AudioClip("notAWord", 0.5f);
        wheel.wordCompleteClip = new AudioClip("wordComplete", 0.5f);
        wheel.selectALetterClip = new AudioClip("selectALetter", 0.2f);
        wheel.wordArray = new SpriteRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            wheel.wordArray[i] = Child(null, "wordSlot" + i, new Vector3(i - 2.5f, 3, 0)).AddComponent<SpriteRenderer>();
        }

        ScoreManager score = new GameObject("score").AddComponent<ScoreManager>();
        score.scoreText = AddText(null, "scoreText");
        score.bestScoreText = AddText(null, "bestScoreText");
        GameObject gameOver = new GameObject("gameOver");
        score.scoreTextAtGameOver = AddText(gameOver, "scoreTextAtGameOver");
        score.bestScoreTextAtGameOver = AddText(gameOver, "bestScoreTextAtGameOver");

        UIManager ui = new GameObject("ui").AddComponent<UIManager>();
        ui.saveMePannel = new GameObject("saveMe");
        AddButton(ui.saveMePannel, "yes", ui.SaveMeYesButton);
        AddButton(ui.saveMePannel, "no", ui.SaveMeNoButton);
        // Panels are filled first and then hidden, so their buttons exist from the start. Host
        // reports them as not shown until the panel is turned on. gameOver and the rate-us panel
        // are handled the same way.
        ui.saveMePannel.SetActive(false);
        ui.screenShotImg = new GameObject("screenShotImg").AddComponent<Image>();
        ui.screenShotImg.gameObject.SetActive(false);
        AddButton(gameOver, "restart", ui.RestartButton);
        AddButton(gameOver, "share", ui.ShareButton);
        AddButton(gameOver, "leaderboard", ui.LeadersBoardButton);
        AddButton(gameOver, "screenshot", ui.TakeScreenShot);
        gameOver.SetActive(false);
        wheel.completeButton = AddButton(null, "complete", ui.CompleteButton);
        wheel.completeText = AddText(wheel.completeButton.gameObject, "completeText");
        wheel.playerText = AddText(null, "playerText");
        // The complete button and a reload button wired to the touch control's Restart go in the
        // wheel's disable list, and the gameOver group goes in its enable list.
        wheel.disableObjectInGameOver = new GameObject[] { wheel.completeButton.gameObject, AddButton(null, "reload", touch.Restart).gameObject };
        wheel.enableObjectInGameOver = new GameObject[] { gameOver };

        UseWordManager words = Child(null, "useWordManager", new Vector3(0, -2, 0)).AddComponent<UseWordManager>();
        words.useWordPrefab = new GameObject("usedWord");
        for (int i = 0; i < 6; i++)
        {
            GameObject letter = Child(words.useWordPrefab, "letter" + i, new Vector3(i * 0.5f, 0, 0));
            letter.tag = "Letter";
            letter.AddComponent<SpriteRenderer>();
        }
        // The used-word template and all its letters are taken out of Engine.objects, so it is
        // never updated, pressed or printed. Clones made from it are added to the scene.
        Engine.MakePrefab(words.useWordPrefab);
        // tragetPos sits 4 units left of the manager, at world (-4, -2, 0), the same x as
        // minXValue.
        words.tragetPos = Child(words.gameObject, "tragetPos", new Vector3(-4, 0, 0)).transform;
        words.minXValue = -4;
        words.maxXvalue = 4;
        words.singleSpriteLength = 0.5f;
        words.lineDist = 0.6f;
        words.wordSpace = 0.5f;
        words.scrollStartingY = -3.5f;
        words.scrollRate = 1;
        words.input = new GameObject("input").AddComponent<InputField>();
        AddButton(null, "ok", words.OkButton);
        wheel.useWordManagerGO = words.gameObject;
        wheel.useWordManagerGameOverTraget = Child(null, "useWordManagerGameOverTraget", new Vector3(0, 1, 0)).transform;

        new GameObject("ads").AddComponent<AdsManager>();
        new GameObject("playServices").AddComponent<GooglePlayServiceManager>();
        RateUsScript rateUs = new GameObject("rateUs").AddComponent<RateUsScript>();
        rateUs.rateUsPannel = new GameObject("rateUsPannel");
        AddButton(rateUs.rateUsPannel, "rate", rateUs.RateButton);
        AddButton(rateUs.rateUsPannel, "later", rateUs.LaterButton);
        rateUs.rateUsPannel.SetActive(false);
    }

    static GameObject Child(GameObject parent, string name, Vector3 at)
    {
        GameObject go = new GameObject(name);
        // The parent is set while the new object is still at the origin, and only then is
        // localPosition set. So at is always relative to the parent: place3 under the wheel lands
        // at y 2.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = at;
        return go;
    }

    static Text AddText(GameObject parent, string name)
    {
        return Child(parent, name, Vector3.zero).AddComponent<Text>();
    }

    static Button AddButton(GameObject parent, string name, Action onClick)
    {
        Button button = Child(parent, name, Vector3.zero).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }
}
