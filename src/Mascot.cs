/*
 * Controls a mascot's facing and walk animation: Initialize sets the facing from location and
 * side, and the level manager's moving event switches its animator velocity.
 */
using UnityEngine;

public class Mascot : GameEntity
{
    /// <summary>
    /// The good side faces 0 degrees on the main location and 180 elsewhere; the villain side
    /// reverses both.
    /// </summary>
    public void Initialize()
    {
        if (IsMainLocation())
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }

        if (InVillainMode())
        {
            if (IsMainLocation())
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    private void OnEnable()
    {
        // Removing the handler before adding it keeps repeated enabling from registering Moving
        // twice.
        GameManager.gameManager.levelManager.moving -= Moving;
        GameManager.gameManager.levelManager.moving += Moving;
    }

    private void OnDisable()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
    }

    private void OnDestroy()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
    }

    public override void Moving()
    {
        // Sets VelocityX to 3 while the level manager reports movement and to 0 otherwise, so the
        // walk animation follows each start and stop.
        if (GetLevelManager().IsMoving())
        {
            animator.SetFloat("VelocityX", 3);
        }
        else
        {
            animator.SetFloat("VelocityX", 0);
        }
    }
}
