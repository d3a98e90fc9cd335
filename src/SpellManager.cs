using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds each side's three spells (Research entries with researchInstantly set), learned on the
/// spell tab at the main location and cast from the core screen's spell buttons. Cooldowns are
/// saved on the spells and tick every second; effects last the spell's effect value in seconds.
/// </summary>
public class SpellManager : GameClass
{
	public Research[] goodSpells;
	public Research[] evilSpells;

	public Projectile fireball;

	private List<ResearchID> activeSpells = new List<ResearchID>();

	public void Initialize()
	{
		// The loop restarts itself after every tick, so Initialize must run only once.
		StartCoroutine(CoolDownIEnumerator());
	}

	/// <summary>
	/// Prestige: every spell of both sides is locked again with no level and no cooldown.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < goodSpells.Length; i++)
		{
			goodSpells[i].Reset();
		}

		for (int i = 0; i < evilSpells.Length; i++)
		{
			evilSpells[i].Reset();
		}
	}

	IEnumerator CoolDownIEnumerator()
	{
		yield return new WaitForSeconds(1f);

		ReduceCoolDowns(1);

		if (IsMainLocation())
		{
			GetUIManager().coreUI.RefreshSpellCoolDown();
		}

		StartCoroutine(CoolDownIEnumerator());
	}

	public void AdjustForOfflineTime(double newTime)
	{
		ReduceCoolDowns((int)newTime);
	}

	/// <summary>
	/// Counts both sides' cooldowns down, stopping at zero.
	/// </summary>
	void ReduceCoolDowns(int seconds)
	{
		ReduceCoolDowns(goodSpells, seconds);
		ReduceCoolDowns(evilSpells, seconds);
	}

	void ReduceCoolDowns(Research[] spells, int seconds)
	{
		for (int i = 0; i < spells.Length; i++)
		{
			if (spells[i].GetCoolDown() > 0)
			{
				spells[i].SetCoolDown(System.Math.Max(spells[i].GetCoolDown() - seconds, 0));
			}
		}
	}

	/// <summary>
	/// Returns the current side's spell at order 0 to 2, or null when that slot is empty.
	/// </summary>
	public Research GetSpellByOrder(int order)
	{
		return GetResearchManager().GetResearchByOrder(order, goodSpells, evilSpells);
	}

	/// <summary>
	/// Searches both sides; null when no spell has the id.
	/// </summary>
	public Research GetSpellByID(ResearchID researchID)
	{
		for (int i = 0; i < goodSpells.Length; i++)
		{
			if (goodSpells[i].researchID == researchID)
			{
				return goodSpells[i];
			}
		}

		for (int i = 0; i < evilSpells.Length; i++)
		{
			if (evilSpells[i].researchID == researchID)
			{
				return evilSpells[i];
			}
		}

		return null;
	}

	/// <summary>
	/// The last page index of the current side's spells, as ResearchManager.GetResearchNumber.
	/// </summary>
	public int GetActiveSpellNumber()
	{
		return GetResearchManager().GetResearchNumber(goodSpells, evilSpells);
	}

	public bool IsSpellActive(ResearchID researchID)
	{
		return activeSpells.Contains(researchID);
	}

	public void CheckAchievementSpells()
	{
		for (int i = 0; i < goodSpells.Length; i++)
		{
			goodSpells[i].CheckAchievement();
		}

		for (int i = 0; i < evilSpells.Length; i++)
		{
			evilSpells[i].CheckAchievement();
		}
	}

	/// <summary>
	/// The core screen's spell buttons: casts the current side's spell of that order (0 to 2) when
	/// it is unlocked and its cooldown has run out, then starts the cooldown and the effect.
	/// </summary>
	public void CastSpell(int order)
	{
		Research spell = GetSpellByOrder(order);

		if (spell == null || !spell.IsUnlocked() || spell.GetCoolDown() > 0)
		{
			return;
		}

		spell.SetCoolDown(spell.coolDown);
		StartCoroutine(SpellIEnumerator(spell));
		GetUIManager().coreUI.RefreshSpellCoolDown();
	}

	/// <summary>
	/// Runs one cast: the effect starts, lasts the spell's effect value in seconds, then ends.
	/// </summary>
	IEnumerator SpellIEnumerator(Research spell)
	{
		ResearchID researchID = spell.researchID;

		activeSpells.Add(researchID);
		StartSpellEffect(researchID);

		yield return new WaitForSeconds((float)spell.GetEffectValue(InVillainMode()));

		activeSpells.Remove(researchID);

		// Another cast of the same spell may still be running; its end stops the effect.
		if (!IsSpellActive(researchID))
		{
			EndSpellEffect(researchID);
		}
	}

	void StartSpellEffect(ResearchID researchID)
	{
		if (researchID == ResearchID.GoodSpellFreeze)
		{
			GetEntityManager().FreezeEnemies();
			GetBackgroundManager().ShowFrozen();
		}
		else if (researchID == ResearchID.GoodSpellWeaponGlow)
		{
			for (int i = 0; i < GetEntityManager().activePlayers.Count; i++)
			{
				GetEntityManager().activePlayers[i].TurnOnWeaponEmitters();
			}
		}
		else if (researchID == ResearchID.GoodSpellFireball || researchID == ResearchID.EvilSpellFireball)
		{
			StartCoroutine(FireBallsIEnumerator(researchID));
		}
		else if (researchID == ResearchID.EvilSpellAutoTap)
		{
			StartCoroutine(AutoTapIEnumerator());
		}
		else if (researchID == ResearchID.EvilSpellGiant)
		{
			GetEntityManager().GetPrimaryPlayer().SetToGrow();
		}
	}

	void EndSpellEffect(ResearchID researchID)
	{
		if (researchID == ResearchID.GoodSpellFreeze)
		{
			GetEntityManager().UnFreezeEnemies();
			GetBackgroundManager().HideFrozen();
		}
		else if (researchID == ResearchID.GoodSpellWeaponGlow)
		{
			for (int i = 0; i < GetEntityManager().activePlayers.Count; i++)
			{
				GetEntityManager().activePlayers[i].TurnOffWeaponEmitters();
			}
		}
		else if (researchID == ResearchID.EvilSpellGiant)
		{
			GetEntityManager().GetPrimaryPlayer().SetToShrink();
		}
	}

	/// <summary>
	/// Like doom: one fireball every 0.2 to 0.6 seconds while the spell lasts, each dealing ten
	/// times the current side's total DPS.
	/// </summary>
	IEnumerator FireBallsIEnumerator(ResearchID researchID)
	{
		while (IsSpellActive(researchID))
		{
			yield return new WaitForSeconds(0.2f + Random.Range(0.0f, 0.4f));

			FireFireBallSpell(GetEntityManager().GetTotalDPS(InVillainMode()) * 10.0f);
		}
	}

	/// <summary>
	/// Taps for the main hero five times a second while the spell lasts, which stays under the
	/// twelve taps in two seconds that start double damage. Taps need an enemy at the main location.
	/// </summary>
	IEnumerator AutoTapIEnumerator()
	{
		while (IsSpellActive(ResearchID.EvilSpellAutoTap))
		{
			yield return new WaitForSeconds(0.2f);

			if (IsMainLocation() && GetEntityManager().GetFirstActiveEnemy() != null)
			{
				GetEntityManager().MainPlayerTap();
			}
		}
	}

	/// <summary>
	/// Sends one fireball from the army's side at the front enemy; nothing happens without one.
	/// </summary>
	public void FireFireBallSpell(double damage)
	{
		EnemyEntity target = GetEntityManager().GetFirstActiveEnemy();

		if (target == null)
		{
			return;
		}

		// The good army stands on the left and the evil army on the right.
		float startX = -10 + Random.Range(0f, 2f);

		if (InVillainMode())
		{
			startX = 8 + Random.Range(0f, 2f);
		}

		Transform newFireball = Instantiate(fireball.transform, new Vector3(startX, 3f + Random.Range(0f, 1f), 0), Quaternion.identity);
		newFireball.GetComponent<Projectile>().Initialize(target.transform.position + new Vector3(Random.Range(-0.2f, 0.2f), -0.1f, 0), damage);
	}
}
