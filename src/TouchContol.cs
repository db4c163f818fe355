/*
 * Turns a touch start or a left mouse press into a letter pick. A ray from the main camera, up to
 * 100 units long, must hit a collider tagged Rotator; then the holder whose y lies within 0.35 of
 * centerTrans goes to RotatorScript.Stop. Escape quits the application, and Restart reloads the
 * current scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchContol : MonoBehaviour {

    public Transform centerTrans;
    public Transform[] holderArray;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        { 
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {  
                Debug.Log ("Mouse down");
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); 
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100))
                {
                    Transform tempTrans = null;
                    if (hit.collider.CompareTag("Rotator"))
                    {
                        // If several holders are in range, the last one in holderArray wins; with
                        // none, the tap is ignored.
                        foreach (Transform holder in holderArray)
                        {
                            if (Mathf.Abs(centerTrans.position.y - holder.position.y) < 0.35f)
                            {
                                tempTrans = holder;
                                Debug.Log("Select Transform = " + tempTrans.name);
                            }
                            Debug.Log("Holder Array Loop");
                        }
   
                       Debug.Log("Letter Clicked");
                        if (tempTrans != null)
                        {
                            RotatorScript.instance.Stop(tempTrans);
                        }
                    }
                }
                
            }
        }

        // The same selection is repeated for a left mouse press, checked apart from touch.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Mouse down");
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100))
            {
                Transform tempTrans = null;
                if (hit.collider.CompareTag("Rotator"))
                {
                    foreach (Transform holder in holderArray)
                    {
                        if (Mathf.Abs(centerTrans.position.y - holder.position.y) < 0.35f)
                        {
                            tempTrans = holder;
                        }
                    }
                    Debug.Log("Letter Clicked");
                    if (tempTrans != null)
                    {
                        RotatorScript.instance.Stop(tempTrans);
                    }
                }
            }

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Reloads the scene by index; ReadTextScript is kept across the load, while the other
    /// singletons rebind in Awake.
    /// </summary>
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel); 
    }

}
