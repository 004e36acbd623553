using UnityEngine;

public class LookTarget : MonoBehaviour {

    public Transform target;
    public bool ground = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With ground on, the target's y is set to 0, so this aims at the point below it rather
        // than at its height.
        if (ground) 
		{
            Vector3 temp = target.position;
            temp.y = 0;
            transform.LookAt(temp);
        }
        else 
		{
            transform.LookAt(target.position);
        }
	}
}
