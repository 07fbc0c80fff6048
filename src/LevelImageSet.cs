using UnityEngine;
using UnityEngine.UI;

public class LevelImageSet : MonoBehaviour {
	public Sprite LevelImage;	//Sprite for Locking and Unlock level buttons


	void Awake () {

		// Replaces the inspector value with the Image's current sprite.
		LevelImage = GetComponent<Image> ().sprite;
	}
}
