using UnityEngine;

/// <summary>
/// The backlog view; only its open flag is in this part.
/// </summary>
public class CreateScrollViewGUIScript : MonoBehaviour {

	public static bool show_flag = false;
}
