/*
 * Shows a critical-hit popup that pulses once, then destroys its own GameObject 1.5 seconds after
 * Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CriticalText : GameClass
{
    public Expandable expandable;

    public void Initialize(double damage)
    {
        expandable.ExpandAndShrink();
        StartCoroutine(DestroyText());
    }

    IEnumerator DestroyText()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
