/*
 * Eases this object's scale toward a target that other code and coroutines keep rewriting. Update
 * moves mainRect, or the plain transform when mainRect is null, part of the way toward targetScale
 * each frame. Unless neverConstantlyExpands is set, a self-restarting coroutine switches the
 * target between shrinkSize and expandSize every timeDelay seconds while
 * constantlyExpandingPrivate is true, and holds the scale from Awake otherwise. Expand, Shrink and
 * the one-shot pulse methods write the same target, so that loop replaces their value at its next
 * step.
 */
using UnityEngine;
using System.Collections;

public class Expandable : GameClass 
{
	public RectTransform mainRect;
	public bool constantlyExpanding = false;
	public bool constantlyExpandingPrivate = false;
	public bool neverConstantlyExpands = false;
	public Vector3 shrinkSize = new Vector3(0.95f, 0.95f, 0.95f);
	public Vector3 expandSize = new Vector3(1.00f, 1.00f, 1.00f);
	public float timeDelay = 0.05f;
	public float speed = 10.00f;
	Vector3 targetScale = new Vector3 (0.00f, 0.00f, 0.00f);
	Vector3 originalScale = new Vector3 (0.00f, 0.00f, 0.00f);

	void Awake()
	{
		targetScale = this.transform.localScale;
		originalScale = this.transform.localScale;
		// The loop reads this runtime copy of the inspector flag, and StartConstantExpand and
		// StopConstantExpand change only this copy.
		constantlyExpandingPrivate = constantlyExpanding;

		if (GetComponent<RectTransform>() != null) 
		{
			mainRect = GetComponent<RectTransform>();
		}
	}

	// Use this for initialization
	void Start () 
	{
		if (!neverConstantlyExpands) 
		{
			StartCoroutine(ConstantExpandingIEnumerator());
		}
	}

	void OnEnable()
	{
		if (!neverConstantlyExpands) 
		{
			// StopAllCoroutines ends every coroutine this component started, pending pulse steps
			// included, before the loop starts again.
			StopAllCoroutines ();
			StartCoroutine(ConstantExpandingIEnumerator());
		}
	}

	void OnDisable()
	{
		if (!neverConstantlyExpands) 
		{
			StopAllCoroutines ();
		}
	}

	public void StopConstantExpand()
	{
		constantlyExpandingPrivate = false;
	}

	public void StartConstantExpand()
	{
		constantlyExpandingPrivate = true;
	}

	IEnumerator ConstantExpandingIEnumerator()
	{
		if(constantlyExpandingPrivate)
		{
			targetScale = shrinkSize;	
		}
		else
		{
			targetScale = originalScale;
		}
		yield return new WaitForSeconds(timeDelay);
		if(constantlyExpandingPrivate)
		{
			targetScale = expandSize;	
		}
		else
		{
			targetScale = originalScale;
		}
		yield return new WaitForSeconds(timeDelay);
		// The coroutine restarts itself in place of a loop, so each cycle is a new coroutine that
		// StopAllCoroutines can end.
		StartCoroutine(ConstantExpandingIEnumerator());
	}

	public void Expand()
	{
		targetScale = expandSize;
	}

	public void Shrink()
	{
		targetScale = shrinkSize;
	}

	public void ExpandAndShrink()
	{
		if (gameObject.activeSelf) 
		{
			targetScale = expandSize;
			if(isActiveAndEnabled)
			{
				StartCoroutine(ExpandAndShrinkIEnumerator());
			}
		}
	}

	IEnumerator ExpandAndShrinkIEnumerator()
	{
		yield return new WaitForSeconds(timeDelay);
		targetScale = shrinkSize;
	}

	public void ShrinkAndExpand()
	{
		targetScale = shrinkSize;
		StartCoroutine(ShrinkAndExpandIEnumerator());
	}

	IEnumerator ShrinkAndExpandIEnumerator()
	{
		yield return new WaitForSeconds(timeDelay);
		targetScale = expandSize;
	}

	void Update()
	{
		if (mainRect != null) 
		{
			// A t of deltaTime * speed closes that share of the remaining gap each frame. At 60
			// fps and speed 10 the share is about 0.17, so the scale approaches the target
			// gradually while t stays below 1.
			mainRect.localScale = Vector3.Lerp(mainRect.localScale, targetScale, Time.deltaTime * speed);
		}
		else
		{
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * speed);
		}
	}
}
