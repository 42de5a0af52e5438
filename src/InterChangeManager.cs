/*
 * Hides one interchange, the seventh entry of interChanges, for levels 1 to 5, 9, 10, 12 and 15,
 * reading the level number from PlayerPrefs on Start; all other levels leave every interchange
 * active.
 */
using UnityEngine;

public class InterChangeManager : MonoBehaviour {

	public GameObject[] interChanges;

	void Start () {
		int level = PlayerPrefs.GetInt ("Level");
		disableInterChangesWRTlevel (level);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void disableInterChangesWRTlevel(int level){
	
		switch (level) {
		case 0:
			break;
		case 1:
			// Index 6 means the array needs at least seven entries for these levels.
			interChanges [6].SetActive (false);
			break;
		case 2:
			interChanges [6].SetActive (false);
			break;
		case 3:
			interChanges [6].SetActive (false);
			break;
		case 4:
			interChanges [6].SetActive (false);
			break;
		case 5:
			interChanges [6].SetActive (false);
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			interChanges [6].SetActive (false);
			break;
		case 10:
			interChanges[6].SetActive(false);
			break;
		case 11:
			break;
		case 12:
			interChanges[6].SetActive(false);
			break;
		case 13:
			break;
		case 14:
			break;
		case 15:
			interChanges[6].SetActive(false);
			break;
		default:
			break;
		}
	}
}
