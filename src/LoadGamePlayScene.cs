using UnityEngine;

public class LoadGamePlayScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hands straight over to the "main" scene on the first frame.
        Application.LoadLevel("main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
