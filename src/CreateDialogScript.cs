using UnityEngine;

/// <summary>
/// Turns a choice block, the lines from "[SQ]" to "[s]", into the array the message window reads.
/// </summary>
public class CreateDialogScript : MonoBehaviour {

	public static CreateDialogScript instanse;

	void Awake(){
		instanse = this;
	}

	/// <summary>
	/// Each "[link target=*label]text[endlink]" line is one choice. [0] is 2n+1 as a string, [2k-1]
	/// the k-th target and [2k] its text. The array has the message window's 20 entries, which its
	/// Start clears.
	/// </summary>
	public string[] CreateDialog(int count, string[] lines){
		string[] links = System.Array.FindAll(lines, l => l.StartsWith("[link"));
		string[] result = new string[20];
		result[0] = string.Empty + (links.Length * 2 + 1);
		for (int k = 0; k < links.Length; k++){
			int close = links[k].IndexOf(']');
			result[k * 2 + 1] = links[k].Substring(0, close).Replace("[link target=", string.Empty).Replace("\"", string.Empty);
			result[k * 2 + 2] = links[k].Substring(close + 1).Replace("[endlink]", string.Empty);
		}
		return result;
	}
}
