/*
 * Drifts a background cloud across the screen at a random speed and size, adding the level's
 * scroll speed while the level moves. It moves leftward normally and rightward in villain mode. It
 * is removed once it passes the screen edge or when the game refreshes. The refresh handler is
 * added on enable and removed on disable and on destroy.
 */
using UnityEngine;

using System;

public class Cloud : GameClass
{
    private float speed;

    // Use this for initialization
    private void Start()
    {
        // Float Random.Range can return either end, so the base speed lies from 0.1 to 0.6 units
        // per second.
        this.speed = UnityEngine.Random.Range(0.1f, 0.6f);
        float scale = UnityEngine.Random.Range(0.8f, 1f);
        base.transform.localScale = new Vector3(scale, scale, scale);
        // OnEnable has subscribed already; it is removed first so one refresh calls DestroyCloud once.
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyCloud);
        GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(this.DestroyCloud);
    }

    private void DestroyCloud()
    {
        Destroy(base.gameObject);
    }

    private void OnDestroy()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyCloud);
    }

    private void LateUpdate()
    {
        float levelSpeed = 0f;
        if (this.GetLevelManager().IsMoving())
        {
            levelSpeed = this.GetLevelManager().GetMoveSpeed();
        }
        if (this.InVillainMode())
        {
            // Destroy takes effect at the end of the frame, so the cloud still moves once more
            // before it goes.
            if (base.transform.position.x > 15f)
            {
                Destroy(base.gameObject);
            }
            base.transform.Translate(Vector3.right * Time.deltaTime * (this.speed + levelSpeed));
        }
        else
        {
            if (base.transform.position.x < -25f)
            {
                Destroy(base.gameObject);
            }
            base.transform.Translate(Vector3.left * Time.deltaTime * (this.speed + levelSpeed));
        }
    }

    private void OnEnable()
    {
        GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(this.DestroyCloud);
    }

    private void OnDisable()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyCloud);
    }
}
