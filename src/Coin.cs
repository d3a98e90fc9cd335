/*
 * Runs a dropped gold, gem or boss-currency pickup from spawn to payout. Initialize pushes the
 * coin and starts a timer: after 2 seconds it flies toward the primary player, and after one more
 * second it is collected, unless a touch or trigger contact collects it first. DestroyCoin pays
 * out, plays effects and removes the object after a delay, while a game refresh pays and removes
 * it at once. The destroyed flag keeps these paths from paying twice.
 */
using System;
using System.Collections;
using UnityEngine;

public class Coin : GameClass
{
    public bool isBossCurrency;

    public bool isGem;

    private double value;

    public Transform image;

    public ParticleSystem particles;

    public Collider2D colliderToCheck;

    /// <summary>
    /// Set by the first collision. From then on the coin scrolls with the level while the level
    /// moves.
    /// </summary>
    private bool floored;

    private bool attracted;

    private bool destroyed;

    /// <summary>
    /// Passed along with gold and boss points so the payout goes to the side that dropped them;
    /// gems do not use it.
    /// </summary>
    private bool isEvil;

    public Coin()
    {
    }

    private IEnumerator DestroyedIEnumerator()
    {
        // Boss currency waits a second, then opens the boss kill panel when the next boss
        // distance, less one and divided by 100, is no more than the current side's boss count.
        // For example, a distance of 301 gives 3, which passes with 3 or more bosses.
        if (this.isBossCurrency)
        {
            yield return new WaitForSeconds(1f);
            PlayerEntity[] bosses = this.GetEntityManager().goodBosses;
            if (this.InVillainMode())
            {
                bosses = this.GetEntityManager().evilBosses;
            }
            if ((this.GetEntityManager().GetNextBossDistance() - 1) / 100 <= bosses.Length)
            {
                this.GetUIManager().coreUI.UpdatePanel();
                this.GetUIManager().ShowBossKillUI(true);
            }
        }
        yield return new WaitForSeconds(1f);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private IEnumerator DestroyIEnumerator()
    {
        yield return new WaitForSeconds(2f);
        this.attracted = true;
        yield return new WaitForSeconds(1f);
        this.DestroyCoin();
    }

    public void DestroyCoin()
    {
        if (!this.destroyed)
        {
            this.destroyed = true;
            // Only the image is hidden, so the object stays active for the particles and the
            // delayed coroutine.
            this.image.gameObject.SetActive(false);
            if (this.isBossCurrency)
            {
                this.GetGameManager().AddUnearnedBossPoints((int)this.value, this.isEvil);
            }
            else if (!this.isGem)
            {
                this.GetGameManager().AddGold(this.value, this.isEvil);
            }
            else
            {
                // The int casts truncate, so a value of 2.7 pays 2 gems or 2 boss points.
                this.GetGameManager().AddGems((int)this.value);
            }
            this.GetSoundManager().CollectCoinSound();
            this.particles.Play();
            base.StartCoroutine(this.DestroyedIEnumerator());
        }
    }

    /// <summary>
    /// Refresh path: a coin still uncollected pays out straight away, to the side that dropped it,
    /// and skips the effects.
    /// </summary>
    private void DestroyNow()
    {
        if (!this.destroyed)
        {
            this.destroyed = true;
            if (this.isBossCurrency)
            {
                this.GetGameManager().AddUnearnedBossPoints((int)this.value, this.isEvil);
            }
            else if (!this.isGem)
            {
                this.GetGameManager().AddGold(this.value, this.isEvil);
            }
            else
            {
                this.GetGameManager().AddGems((int)this.value);
            }
        }
        // Stops the timer and delayed-destroy coroutines so neither runs on a coin that is being
        // removed.
        base.StopAllCoroutines();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void Initialize(double newValue, bool evil)
    {
        this.value = newValue;
        this.isEvil = evil;
        // Needs a Rigidbody2D on the same object. The force is up to 50 sideways and 50 to 200
        // upward.
        base.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(0.5f, 2f)) * 100f);
        base.StartCoroutine(this.DestroyIEnumerator());
    }

    private void LateUpdate()
    {
        // Only the first touch is tested. OverlapPoint returns one collider at that point, and the
        // coin is collected only when that collider is this coin's own.
        if (Input.touchCount > 0)
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            if (this.colliderToCheck == Physics2D.OverlapPoint(new Vector2(touchPosition.x, touchPosition.y)))
            {
                this.DestroyCoin();
            }
        }
        if (this.attracted)
        {
            // Eases toward half a unit above the player, covering about a sixth of the remaining
            // gap per frame at 60 fps. Returning here skips floor scrolling.
            base.transform.position = Vector3.Lerp(base.transform.position, this.GetEntityManager().GetPrimaryPlayer().transform.position + new Vector3(0f, 0.5f, 0f), Time.deltaTime * 10f);
            return;
        }
        if (this.floored && this.GetLevelManager().IsMoving())
        {
            if (this.InVillainMode())
            {
                base.transform.Translate(Vector3.right * Time.deltaTime * this.GetLevelManager().GetMoveSpeed());
            }
            else
            {
                base.transform.Translate(Vector3.left * Time.deltaTime * this.GetLevelManager().GetMoveSpeed());
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        this.floored = true;
    }

    private void OnDestroy()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyNow);
    }

    /// <summary>
    /// Start, which follows, removes this subscription before adding its own.
    /// </summary>
    private void OnEnable()
    {
        GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(this.DestroyNow);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        this.DestroyCoin();
    }

    private void Start()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyNow);
        GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(this.DestroyNow);
    }

    private void OnDisable()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.DestroyNow);
    }
}
