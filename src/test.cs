using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both buttons sit inside the 100x90 box drawn at 10,10.
	/// </summary>
	void OnGUI(){
		//~ Make a background box
		GUI.Box(new Rect(10,10,100,90), "Loader Menu");

		//~ Make the first button.
		if(GUI.Button(new Rect(20,40,80,20), "Level 1")) {
		}

		//~ Make the second button.
		if(GUI.Button(new Rect(20,70,80,20), "Level 2")) {
		}
	}
}
