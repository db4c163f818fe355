/*
 * Shares the letter sprites, whose list index RotatorScript turns into a character, and the
 * placeholder sprite for unfilled word slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour {
    public static SpriteManager instance;
    public List<Sprite> letterList = new List<Sprite>();

    public Sprite questionMark;

    void Awake()
    {
        instance = this;
    }
}
