/*
 * Every frame, turns the cloth component off during a special shot and back on only when the hoop
 * isn't playing its stand animation.
 */
using UnityEngine;
using System.Collections;

public class SwitchActive : MonoBehaviour {

    public BasketBall ball;
    public InteractiveCloth inter;
    public GoalHoop goal;
    
	void Start () {
        StartCoroutine(Co_SwitchActive());
	}

    IEnumerator Co_SwitchActive()
    {
        while (true)
        {
            if (ball.isSpecialShoot)
            {
                inter.enabled = false;
            }
            else
            {
                // While the stand animation plays, the cloth keeps whatever enabled state it
                // already had.
                if (!goal.isPlayingStandAni)
                {
                    inter.enabled = true;
                }
            }

            yield return null;
        }
    }
}
