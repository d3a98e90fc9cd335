using UnityEngine;

/// <summary>
/// The sprite rig of a hero, enemy, boss, enemy skin, cheat or cage prisoner: one SpriteRenderer a
/// body part, each on a child object named after its field.
/// </summary>
public class Skeleton : GameClass
{
	public SpriteRenderer head;
	public SpriteRenderer hurtFace;

	public SpriteRenderer helm;
	public SpriteRenderer shoulder;
	public SpriteRenderer body;

	public SpriteRenderer mainHand;
	public SpriteRenderer mainItem;
	public SpriteRenderer offHand;
	public SpriteRenderer offItem;

	public SpriteRenderer legs;
	public SpriteRenderer mainFoot;
	public SpriteRenderer offFoot;

	// The cheeky mode's top and bottom, worn on the body and legs.
	public Sprite cheekyTop;
	public Sprite cheekyBottom;

	// Used by enemy skins: the skin appears only from this distance on.
	public double minDistance;

	// The look the cheats change, kept so that a cheat turned off restores it.
	private bool normalLookSaved;
	private Sprite normalHelm;
	private bool normalHelmEnabled;
	private Sprite normalMainItem;
	private bool normalMainItemEnabled;
	private Sprite normalBody;
	private Sprite normalLegs;

	/// <summary>
	/// Fills every still empty part from the child object of the same name, inactive ones included;
	/// the cheekyTop and cheekyBottom children give their sprites. Parts already set are kept.
	/// </summary>
	public void SetSkeleton()
	{
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			SpriteRenderer part = renderers[i];
			switch (part.gameObject.name)
			{
				case "head": if (head == null) head = part; break;
				case "hurtFace": if (hurtFace == null) hurtFace = part; break;
				case "helm": if (helm == null) helm = part; break;
				case "shoulder": if (shoulder == null) shoulder = part; break;
				case "body": if (body == null) body = part; break;
				case "mainHand": if (mainHand == null) mainHand = part; break;
				case "mainItem": if (mainItem == null) mainItem = part; break;
				case "offHand": if (offHand == null) offHand = part; break;
				case "offItem": if (offItem == null) offItem = part; break;
				case "legs": if (legs == null) legs = part; break;
				case "mainFoot": if (mainFoot == null) mainFoot = part; break;
				case "offFoot": if (offFoot == null) offFoot = part; break;
				case "cheekyTop": if (cheekyTop == null) cheekyTop = part.sprite; break;
				case "cheekyBottom": if (cheekyBottom == null) cheekyBottom = part.sprite; break;
			}
		}
	}

	/// <summary>
	/// Takes the other rig's look part by part: sprite, shown state and the part object's active
	/// flag. A part the other rig lacks is hidden. A null rig leaves this one as it was.
	/// </summary>
	public void SwapSkeleton(Skeleton other)
	{
		if (other != null)
		{
			SwapPart(head, other.head);
			SwapPart(hurtFace, other.hurtFace);

			SwapPart(helm, other.helm);
			SwapPart(shoulder, other.shoulder);
			SwapPart(body, other.body);

			SwapPart(mainHand, other.mainHand);
			SwapPart(mainItem, other.mainItem);
			SwapPart(offHand, other.offHand);
			SwapPart(offItem, other.offItem);

			SwapPart(legs, other.legs);
			SwapPart(mainFoot, other.mainFoot);
			SwapPart(offFoot, other.offFoot);

			cheekyTop = other.cheekyTop;
			cheekyBottom = other.cheekyBottom;

			// The new look is the normal one from now on.
			normalLookSaved = false;
		}
	}

	void SwapPart(SpriteRenderer part, SpriteRenderer otherPart)
	{
		if (part == null)
		{
			return;
		}
		if (otherPart == null)
		{
			part.enabled = false;
			return;
		}
		part.sprite = otherPart.sprite;
		part.enabled = otherPart.enabled;
		part.gameObject.SetActive(otherPart.gameObject.activeSelf);
	}

	/// <summary>
	/// Restores the normal look first, then puts on the looks of the active cheats: crown on the
	/// helm, a random animal head on the helm (over the crown when both are on), a random light
	/// saber in the main hand, and the cheeky top and bottom on body and legs. The big head and
	/// tiny cheats are scale changes made by the EntityManager.
	/// </summary>
	public void ApplyCheats()
	{
		if (!normalLookSaved)
		{
			normalLookSaved = true;
			if (helm != null)
			{
				normalHelm = helm.sprite;
				normalHelmEnabled = helm.enabled;
			}
			if (mainItem != null)
			{
				normalMainItem = mainItem.sprite;
				normalMainItemEnabled = mainItem.enabled;
			}
			if (body != null) normalBody = body.sprite;
			if (legs != null) normalLegs = legs.sprite;
		}

		SetLook(helm, normalHelm, normalHelmEnabled);
		SetLook(mainItem, normalMainItem, normalMainItemEnabled);
		SetLook(body, normalBody);
		SetLook(legs, normalLegs);

		if (GetCheatManager().GetCheatByID(CheatID.CheatCrown).IsCheatActive())
		{
			SetLook(helm, GetCheatManager().GetCrown(), true);
		}

		if (GetCheatManager().GetCheatByID(CheatID.CheatFurries).IsCheatActive())
		{
			SetLook(helm, GetCheatManager().GetRandomAnimal(), true);
		}

		if (GetCheatManager().GetCheatByID(CheatID.CheatStarwars).IsCheatActive())
		{
			SetLook(mainItem, GetCheatManager().GetRandomLightSaber(), true);
		}

		if (GetCheatManager().GetCheatByID(CheatID.CheatCheekyMode).IsCheatActive())
		{
			SetLook(body, cheekyTop);
			SetLook(legs, cheekyBottom);
		}
	}

	void SetLook(SpriteRenderer part, Sprite sprite, bool shown)
	{
		if (part != null)
		{
			part.sprite = sprite;
			part.enabled = shown;
		}
	}

	void SetLook(SpriteRenderer part, Sprite sprite)
	{
		if (part != null)
		{
			part.sprite = sprite;
		}
	}

	/// <summary>
	/// Called once a frame while fading: lowers every part's alpha by the frame's time, so the rig
	/// is gone after one second and stays at zero.
	/// </summary>
	public void Fade()
	{
		FadePart(head);
		FadePart(hurtFace);

		FadePart(helm);
		FadePart(shoulder);
		FadePart(body);

		FadePart(mainHand);
		FadePart(mainItem);
		FadePart(offHand);
		FadePart(offItem);

		FadePart(legs);
		FadePart(mainFoot);
		FadePart(offFoot);
	}

	void FadePart(SpriteRenderer part)
	{
		if (part != null)
		{
			Color color = part.color;
			color.a -= Time.deltaTime;
			if (color.a < 0)
			{
				color.a = 0;
			}
			part.color = color;
		}
	}
}
