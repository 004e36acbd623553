using UnityEngine;
// GameAnalystic Manager

public class GA_Manager : MonoBehaviour {
	
}
