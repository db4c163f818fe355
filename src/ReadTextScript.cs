/*
 * Splits a space-separated word list into a sorted list, then narrows a window of it, one letter
 * position at a time, to the words that start with a typed prefix. The shared state is the window
 * startInt..endInt, plus isFound for whether the last narrowing step matched. For each new letter
 * at position pos, SherchStart runs first and moves startInt to the first matching entry;
 * SherchEnd then moves endInt to the last one. Both search only inside the current window, so
 * callers reset it to the whole list before a new word. One instance persists across scene loads
 * and any later copy is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Pairs a word with the index it had in stringList when it was removed, so it can be put back at
/// that index later.
/// </summary>
public class StringAndPosList
{
    public string str;
    public int pos;

    public StringAndPosList(string str, int pos)
    {
        this.str = str;
        this.pos = pos;
    }

}

public class ReadTextScript : MonoBehaviour {

    public static ReadTextScript instance;
    public List<string> stringList = new List<string>();
    /// <summary>
    /// Words removed from stringList after being completed, in removal order; each pos is the index
    /// at the moment of removal.
    /// </summary>
    public List<StringAndPosList> usedStringList = new List<StringAndPosList>();
    /// <summary>
    /// SherchStart sets this on every call, true or false; SherchEnd only ever sets it to true.
    /// </summary>
    public bool isFound;
    /// <summary>
    /// Inclusive bounds of the current window in stringList; 0 and Count - 1 mean no letter has
    /// narrowed it yet.
    /// </summary>
    public int startInt;
    public int endInt;
    #region Unity Function
    void Awake()
    {
        // The first instance survives scene loads, so the word list and the removed words outlast
        // a level reload; a later copy destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Use this for initialization
	void Start () {

        Load();
    }
    #endregion

    bool Load()
    {
        usedStringList.Clear();
        List<string> strTemp = new List<string>();
        bool isStrTempEmpty = true;
        int arrayCount =0;
        // Only the space character separates words, and a new slot opens only after a non-empty
        // word, so leading or repeated spaces add nothing. Example: "ab  cd" gives "ab" then "cd".
        for (int i = 0; i < Data.dataString.Length;i++ )
        {
            if (Data.dataString[i] != ' ')
            {
                if (isStrTempEmpty)
                {
                    isStrTempEmpty = false;
                    strTemp.Add(string.Empty);
                }
                strTemp[arrayCount] += Data.dataString[i];
            }
            else
            {
                if (strTemp.Count > 0 && strTemp[arrayCount].Length != 0)
                {
                    strTemp.Add(string.Empty);
                    arrayCount++;
                }
            }
        }

        if (strTemp.Count > 0)
        {
            foreach (string s in strTemp)
            {
                stringList.Add(s);
            }
        }
        // Sorting puts every word sharing a prefix into one contiguous run, which both binary
        // searches depend on.
        stringList.Sort();
        for (int i = 0; i < stringList.Count;i++ )
        {
            Debug.Log(stringList[i]);
        }
        startInt = 0;
        endInt = stringList.Count - 1;
        return true;
    }

    /// <summary>
    /// Resets the window to the whole list, as Load does after sorting.
    /// </summary>
    void NewLetterStart()
    {
        startInt = 0;
        endInt = stringList.Count - 1;
    }

    /// <summary>
    /// Binary search inside start..end for the first entry whose character at pos equals str[pos].
    /// Earlier positions already match across the window, so it relies on the characters at pos
    /// ascending. An entry too short to have a character at pos counts as lower and moves start up.
    /// </summary>
    public void SherchStart(string str,int start, int end,int pos)
    {
        int span = end - start;

        int mid = (span / 2) + start;
        
        // With two or fewer entries left, start is tested before end. A hit counts as the first
        // match only if there is no previous entry in the window, the previous entry is too short,
        // or it differs at pos.
        if (span <= 1)
        {
            if (stringList[start].Length>=(pos+1))
            {
                if (stringList[start][pos] == str[pos])
                {
                    if (start > startInt)
                    {
                        if (stringList[start - 1].Length >= pos + 1)
                        {
                            if (stringList[start - 1][pos] != str[pos])
                            {
                                startInt = start;
                                isFound = true;
                                
                                return;
                            }
                        }
                        else
                        {
                            startInt = start;
                            isFound = true;
                            return;
                        }
                    }
                    else
                    {
                        startInt = start;
                        isFound = true;
                        return;
                    }
                    
                }
            }

            if (stringList[end].Length >= pos+1)
            {
                if (end > start && stringList[end - 1].Length >= ( pos + 1))
                {
                    if (stringList[end][pos] == str[pos] && stringList[end - 1][pos] != str[pos])
                    {
                        startInt = end;
                        isFound = true;
                        return;
                    }
                }
                else
                {
                    if (stringList[end][pos] == str[pos])
                    {
                        startInt = end;
                        isFound = true;
                        return;
                    }
                }
            }

            // Neither remaining entry has the letter at pos, so the prefix has no match; startInt
            // is left unchanged.
            isFound = false;
            return;
            
        }
        else
        {
            // With three or more entries, mid lies strictly inside the window, so mid - 1 is still
            // in it. A higher character keeps the left half; a lower one or a too-short entry
            // keeps the right half. An equal one is the answer unless the entry before it also
            // matches.
            if (stringList[mid].Length >= pos+1)
            {
                if (stringList[mid][pos] > str[pos])
                {
                    end = mid;
                }
                else if (stringList[mid][pos] == str[pos])
                {
                    if (stringList[mid - 1].Length >= pos + 1)
                    {
                        if (stringList[mid - 1][pos] != str[pos])
                        {
                            startInt = mid;
                            isFound = true;
                            return;
                        }
                        else
                        {
                            end = mid;
                        }
                    }
                    else
                    {
                        startInt = mid;
                        isFound = true;
                        return;
                    }
                }
                else if (stringList[mid][pos] < str[pos])
                {
                    start = mid;
                }
            }
            else
            {
                start = mid;
            }

            SherchStart(str, start, end, pos);
        }
    }

    /// <summary>
    /// Mirror of SherchStart that moves endInt to the last matching entry, checking the entry after
    /// a candidate instead of the one before it. Example with [cab, cat, dog], "ca" and pos 0 over
    /// 0..2: mid 1 matches and dog differs, so endInt becomes 1.
    /// </summary>
    public void SherchEnd(string str, int start, int end,int pos)
    {
        int span = end - start;

        int mid = (span / 2) + start;


        // With two or fewer entries, end is tested before start; if neither qualifies, endInt
        // keeps its old value.
        if (span <= 1)
        {
            if (stringList[end].Length>= pos+1)
            {
                if (end < stringList.Count-1)
                {
                    if (stringList[end + 1].Length>=pos+1 && (stringList[end][pos] == str[pos] && stringList[end + 1][pos] != str[pos]))
                    {
                        endInt = end;
                        isFound = true;
                        return;
                    }
                }
                else
                {
                    if (stringList[end][pos] == str[pos])
                    {
                        endInt = end;
                        isFound = true;
                        return;
                    }
                }
            }


            if (stringList[start].Length >= pos+1)
            {
                if (stringList[start][pos] == str[pos])
                {
                    if (start < stringList.Count-1)
                    {
                        if (stringList[start + 1].Length >(pos + 1))
                        {
                            if (stringList[start+1][pos] != str[pos])
                            {
                                endInt = start;
                                return;
                            }
                        }
                        else
                        {
                            endInt = start;
                            return;
                        }
                    }
                    else
                    {
                        endInt = start;
                        return;
                    }
                    
                }
            }
        }
        else
        {
            if (stringList[mid].Length>= (pos + 1))
            {
                if (stringList[mid][pos] > str[pos])
                {
                    end = mid;
                }

                else if (stringList[mid][pos] == str[pos])
                {
                    if (stringList[mid + 1].Length >= pos + 1)
                    {
                        if (stringList[mid + 1][pos] != str[pos])
                        {
                            endInt = mid;
                            return;
                        }
                        else
                        {
                            start = mid;
                        }
                    }
                    else
                    {
                        endInt = mid;
                        Debug.Log("SherchEnd");
                        return;
                    }
                }
                else if (stringList[mid][pos] < str[pos])
                {
                    start = mid;
                }
            }
            else
            {
                start = mid;
            }
            
            SherchEnd(str, start, end,pos);
        }
    }

    /// <summary>
    /// Narrows the window over the whole test string, stopping at the first position with no match,
    /// and logs the final bounds.
    /// </summary>
    public void TestSherch(string test)
    {
        startInt = 0;
        endInt = stringList.Count - 1;
        for (int i = 0; i < test.Length;i++ )
        {
         
            SherchStart(test, startInt, endInt, i);
            if (!isFound)
                break;
            SherchEnd(test, startInt, endInt, i);
        }
        Debug.Log("start :" + startInt);
        Debug.Log("end :" + endInt);
        Debug.Log("is Found =" + isFound);
    }
}
