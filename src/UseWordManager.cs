/*
 * Lays out typed words as prefab instances in rows, left to right, and scrolls this object upward
 * once rows drop below a threshold. A submitted string is placed at the moving cursor transform,
 * which then advances by the word's width plus spacing, or wraps to the next row. The word's child
 * letter sprites are filled from the shared sprite lists. Scrolling is a coroutine that eases this
 * object one line higher, and the isScrolling flag lets a new scroll build on an unfinished one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UseWordManager : MonoBehaviour
{
    public static UseWordManager instance;
    public GameObject useWordPrefab;
    public float maxXvalue; //the maximum value of x to adjust the line
    public float minXValue; //the minimum value of x to adjust the line
    public float singleSpriteLength;
    public float lineDist;
    public float wordSpace;
    public Transform tragetPos;
    public InputField input;
    public Text text;
    public float scrollStartingY;//ㄴㅐ가 스크롤을 해도 되는 y값초기값


    [Range(0f, 1f)] 
    public float scrollRate;
    Vector3 scrollTraget;
    bool isScrolling;

    private void Awake()
    {
        // Keeps the latest instance in a static field so other scripts can call it without a
        // reference.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(6);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InstatiateNewString(string str)
    {
        GameObject curString = Instantiate(useWordPrefab);
      
        // Width is estimated per character: for example, 5 characters at 0.5 each take 2.5 units.
        float overallLength = str.Length * singleSpriteLength;
       


        // A word that would pass maxXvalue starts at minXValue on the next row instead.
        if (tragetPos.position.x + overallLength > maxXvalue)
        {
            tragetPos.position = new Vector3(minXValue, tragetPos.position.y - lineDist, tragetPos.position.z);
            if (tragetPos.position.y < scrollStartingY)
            {
                Debug.Log("Scrolling");
                ScrollingUp();
            }
        }
        curString.transform.position = tragetPos.position;
        // Parenting to this object makes placed words move with the scroll. Unity keeps the world
        // position set above.
        curString.transform.parent = this.transform;



        // The cursor moves past the word plus wordSpace. If the word overflows even from
        // minXValue, the next word goes to a new row.
        if (tragetPos.position.x + overallLength <= maxXvalue)
        {
            tragetPos.position = new Vector3(tragetPos.position.x + overallLength + wordSpace, tragetPos.position.y, tragetPos.position.z);
        }
        else
        {
            tragetPos.position = new Vector3(minXValue, tragetPos.position.y - lineDist, tragetPos.position.z);
            if (tragetPos.position.y < scrollStartingY)
            {
                Debug.Log("Scrolling");
                ScrollingUp();
            }
        }


        SpriteRenderer[] spriteRenderers = curString.GetComponentsInChildren<SpriteRenderer>();
        List<SpriteRenderer> validRenderers = new List<SpriteRenderer>();

        foreach (var sprRenderer in spriteRenderers)
        {
            // Only children tagged "Letter" count as letter slots, taken in hierarchy order.
            if(sprRenderer.gameObject.CompareTag("Letter")) 
            validRenderers.Add(sprRenderer);
        }

        bool isOver = false;
        // For "cat" with 5 slots, slots 0 to 2 get c, a and t, and slots 3 and 4 are hidden.
        // Characters beyond the slot count are dropped.
        for (int i = 0;  i < validRenderers.Count; i++)
        {
            if (!isOver) {
                if (i < str.Length)
                {
                    Debug.Log(str[i]);
                    // 'a' is 97, so 'c' (99) gives index 2. Uppercase letters are lowered, and any
                    // other character shows the question mark.
                    char letter = char.ToLower(str[i]);
                    validRenderers[i].sprite = letter >= 'a' && letter <= 'z' ? SpriteManager.instance.letterList[letter - 97] : SpriteManager.instance.questionMark; 
                }
                else
                {
                    isOver = true;
                    validRenderers[i].gameObject.SetActive(false);
                }
            }
            else
            {
                validRenderers[i].gameObject.SetActive(false);
            }
        }
        

        
       
    }

    public void OkButton()
    {
        InstatiateNewString(input.text);
    }



    public void ScrollingUp()
    {
        if (tragetPos.position.y < scrollStartingY)
        {
            // A scroll still running is replaced by one that also covers its own remaining line.
            StopAllCoroutines();
            // With y at 0 and lineDist 1.2, the target is 1.2. A second wrap during that scroll
            // makes it 2.4.
            scrollTraget = (isScrolling ? scrollTraget : transform.position) + new Vector3(0, lineDist, 0);
            StartCoroutine(Scrolling(scrollTraget));
        }
    }

    IEnumerator Scrolling(Vector3 tragetVec)
    {
        isScrolling = true;
        while (Vector3.Distance(tragetVec, transform.position) > 0.07f)
        {
            // Each step covers 0.03*scrollRate of the remaining gap, every 0.03 seconds, then
            // snaps once closer than 0.07.
            transform.position = Vector3.Lerp(transform.position, tragetVec, 0.03f*scrollRate);
            yield return new WaitForSeconds(0.03f);
        }
        transform.position = tragetVec;
        isScrolling = false;
    }
}
