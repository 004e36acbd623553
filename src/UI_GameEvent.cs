/*
 * A singleton MonoBehaviour that relays UI move and action input to registered multicast
 * delegates, and drops every event while enableEvent is false.
 */
using UnityEngine;
using System;


public class UI_GameEvent : MonoBehaviour
{
    Action<Vector3, bool> delegate_Move;
    Action<UIEventEnum_Action> delegate_Action;

    /// <summary>
    /// Set in Awake, so it stays null until this component wakes, and the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    public static UI_GameEvent Instance;

    public bool enableEvent = true;

    void Awake()
    {
        Instance = this;
    }

    public void RegisterDelegate_Move(Action<Vector3, bool> del)
    {
        delegate_Move += del;
    }

    public void RemoveDelegate_Move(Action<Vector3, bool> del)
    {
        delegate_Move -= del;
    }

    public void DistributeDelegate_Move(Vector3 moveDir, bool pressed)
    {
        if (!enableEvent) return;

        if (delegate_Move != null)
        {
            // A screen direction (x, y) becomes (-x, 0, -y); for example (1, 0.5, 0) goes out as
            // (-1, 0, -0.5). z must be read from y before y is cleared.
            moveDir.x = -moveDir.x;
            moveDir.z = -moveDir.y;
            moveDir.y = 0.0f;
            delegate_Move(moveDir, pressed);
        }
    }

    public void RegisterDelegate_Action(Action<UIEventEnum_Action> del)
    {
        delegate_Action += del;
    }

    public void RemoveDelegate_Action(Action<UIEventEnum_Action> del)
    {
        delegate_Action -= del;
    }

    public void DistributeDelegate_Action(UIEventEnum_Action action)
    {
        if (!enableEvent) return;

        if (delegate_Action != null)
        {
            delegate_Action(action);
        }
    }

}
