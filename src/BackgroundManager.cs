/*
 * Scrolls a chain of background tiles and chooses the biome and sky from the distance the game
 * manager reports, using the good or evil biome list by mode. On a game refresh it rebuilds
 * everything: it resets the tracked biome, sets the sky, lays out the first tiles and restarts a
 * looping cloud spawner. Each LateUpdate moves the front tile and snaps the rest behind it at
 * ten-unit spacing. A tile that scrolls off is destroyed and a new one is appended, and sky
 * changes cross-fade over the duration field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundManager : GameClass {

	public Biome[] evilBiomes;
	public Biome[] goodBiomes;
	/// <summary>
	/// Index 0 is the tile that leaves the screen first; new tiles are always appended at the end.
	/// </summary>
	public List<Background> activeBackgrounds = new List<Background>();

	public SpriteRenderer sky;
	public SpriteRenderer skyBackground;

	/// <summary>
	/// Copied onto each new tile in AddSpecificBackground, so tiles spawned while frozen match the
	/// ones already shown.
	/// </summary>
	private bool frozen = false;

	/// <summary>
	/// Biome whose tiles are being spawned; it lags the distance-based biome until AddBackground
	/// places a blend tile.
	/// </summary>
	private BiomeType biomeType;
	/// <summary>
	/// Biome whose sky is shown; on the main location it changes only when a connector tile crosses
	/// x = -5, so the sky trails the ground.
	/// </summary>
	private BiomeType skyType;

	public float minimum;
	public float maximum = 1f;

	/// <summary>
	/// Seconds left in the current sky fade; zero or below means no fade is running.
	/// </summary>
	private float startTime;
	private float duration = 3.0f;
	private float skyChangeTime;
	// The tint of the current sky mode: gem powers and double damage colour the sky.
	private Color skyModeColor = Color.white;

	public void SetActiveBiome(){
		biomeType = GetNewBiome ().biomeType;
	}

	/// <summary>
	/// True once the distance has reached a different biome than the one tiles are still drawn
	/// from.
	/// </summary>
	public bool CheckStartNewBiome(){
		if (biomeType != GetNewBiome().biomeType)
			return true;
		return false;
	}

	public Biome GetActiveBiome(){
		return GetActiveBiomeByID (biomeType);
	}

	public Biome GetSkyBiome(){
		return GetActiveBiomeByID (skyType);
	}

	/// <summary>
	/// Linear search of the current mode's list; returns null when no biome of that type is in it.
	/// </summary>
	public Biome GetActiveBiomeByID(BiomeType biomeType){
		Biome[] biomeList = goodBiomes;

		if (InVillainMode ()) {
			biomeList = evilBiomes;
		}

		for (int i = 0; i < biomeList.Length; i++) {
			if (biomeList [i].biomeType ==  biomeType){
				return biomeList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Picks the biome with the largest start distance not beyond the current distance, and on
	/// equal starts the later entry wins. Example: starts of 0, 500 and 1000 at distance 700 give
	/// the 500 biome. Returns null if every start is above the distance or below zero.
	/// </summary>
	public Biome GetNewBiome(){
		Biome[] biomeList = goodBiomes;

		if (InVillainMode ()) {
			biomeList = evilBiomes;
		}

		double currentDistance = GetGameManager ().GetDistance ();
		Biome biome = null;
		double distance = 0;
		for (int i = 0; i < biomeList.Length; i++) {
			if (distance <= biomeList[i].backgroundDistance && biomeList [i].backgroundDistance <= currentDistance) {
				biome = biomeList [i];
				distance = biomeList [i].backgroundDistance;
			}
		}
		return biome;
	}

	/// <summary>
	/// Runs through the refreshGame event. Stopping coroutines ends the self-restarting AddScenery
	/// loop, so only one loop runs after the restart below. SetActiveBiome must come before
	/// ChangeSky, which reads the active biome.
	/// </summary>
	void RefreshGame(){
		DestroyAllBackgrounds ();
		StopAllCoroutines ();

		SetActiveBiome ();
		ChangeSky ();
		if (IsMainLocation ()) {
			InitializeMainLocationBackground ();
			AddInitialScenery ();
		} else {
			InitializeSpecificLocationBackgrounds ();
		}
		StartCoroutine (AddScenery ());

		HideFrozen ();
	}

	public void ShowFrozen(){
		frozen = true;

		for (int i = 0; i < activeBackgrounds.Count; i++) {
			activeBackgrounds [i].ShowFrozenBackground ();
		}
	}

	public void HideFrozen(){
		frozen = false;

		for (int i = 0; i < activeBackgrounds.Count; i++) {
			activeBackgrounds [i].HideFrozenBackground ();
		}
	}

	/// <summary>
	/// Also clears frozen, so rebuilt tiles start thawed.
	/// </summary>
	void DestroyAllBackgrounds(){
		frozen = false;

		for (int i = 0; i < activeBackgrounds.Count; i++) {
			Destroy(activeBackgrounds[i].gameObject);
		}
		activeBackgrounds.Clear ();
	}

	/// <summary>
	/// Villain tiles start at 0, -10 and -20 and scroll right; good tiles start at -15, -5 and 5
	/// and scroll left, with the same ten-unit spacing LateUpdate keeps.
	/// </summary>
	public void InitializeMainLocationBackground(){
		if (InVillainMode ()) {
			AddBackground (new Vector3 (0f, -0.5f, 0f));
			AddBackground (new Vector3 (-10f, -0.5f, 0f));
			AddBackground (new Vector3 (-20f, -0.5f, 0f));
		} else {
			AddBackground (new Vector3 (-15f, -0.5f, 0f));
			AddBackground (new Vector3 (-5f, -0.5f, 0f));
			AddBackground (new Vector3 (5f, -0.5f, 0f));
		}
	}

	void InitializeSpecificLocationBackgrounds(){
		AddSpecificBackground (GetLocation ().locationBackground, new Vector3 (-5f, -0.5f, 0f));
	}

	/// <summary>
	/// Sets the sky at once, with no fade; away from the main location it uses the location's own
	/// sky and leaves skyType unchanged.
	/// </summary>
	public void ChangeSky(){
		if (!IsMainLocation ()) {
			sky.sprite = GetLocation ().sky;
		} else {
			skyType = GetActiveBiome ().biomeType;
			sky.sprite = GetActiveBiome ().sky;
		}
	}

	public void AddInitialScenery(){
		if (IsMainLocation ()) {
			// The bound is redrawn at every loop test, so the first pass always runs and the loop
			// stops at the first draw not above i. That gives one to three clouds, three units
			// apart, at heights 1 to 3.
			for (int i = 0; i < Random.Range (1, 4); i++) {
				if (InVillainMode ()) {
					Instantiate (GetSkyBiome ().GetRandomCloud (), new Vector3 ((-7 + i * 3), Random.Range (1, 4), 0f), Quaternion.identity);
				} else {
					Instantiate (GetSkyBiome ().GetRandomCloud (), new Vector3 ((-2 + i * 3), Random.Range (1, 4), 0f), Quaternion.identity);
				}
			}
		}
	}

	void OnEnable(){
		GetGameManager ().refreshGame += RefreshGame;
	}

	void OnDisable(){
		GetGameManager ().refreshGame -= RefreshGame;
	}

	void OnDestroy(){
		GetGameManager ().refreshGame -= RefreshGame;
	}

	/// <summary>
	/// Spawns one cloud every 2 to 4 seconds, at x = -7 in villain mode and x = 7 otherwise, then
	/// restarts itself; only StopAllCoroutines ends the loop.
	/// </summary>
	IEnumerator AddScenery(){
		yield return new WaitForSeconds (Random.Range (2, 5));
		if (IsMainLocation ()) {
			if(InVillainMode()){
				Instantiate (GetSkyBiome().GetRandomCloud(), new Vector3 (-7, Random.Range (1.5f, 3.5f), 0f), Quaternion.identity);
			}else{
				Instantiate (GetSkyBiome().GetRandomCloud(), new Vector3 (7, Random.Range (1.5f, 3.5f), 0f), Quaternion.identity);
			}
		}
		StartCoroutine (AddScenery ());
	}

	/// <summary>
	/// On a biome change the blend tile comes from the biome being left, because the active biome
	/// is switched only after it is placed; later tiles are random ones from the new biome.
	/// </summary>
	public void AddBackground(Vector3 newPosition){
		if (CheckStartNewBiome ()) {
			AddSpecificBackground (GetActiveBiome().blendBackground, newPosition);
			SetActiveBiome ();
		} else {
			AddSpecificBackground (GetActiveBiome().GetRandomBackground(), newPosition);
		}
	}

	/// <summary>
	/// Clones the prefab's transform and matches the clone's frozen look to the current state
	/// before listing it.
	/// </summary>
	public void AddSpecificBackground(Background backgroundToAdd, Vector3 newPosition){
		Transform newBackground = Instantiate (backgroundToAdd.transform, newPosition,Quaternion.identity);
		Background background = newBackground.GetComponent<Background> ();
		if (frozen) {
			background.ShowFrozenBackground ();
		}else{
			background.HideFrozenBackground ();
		}
		activeBackgrounds.Add (background);
	}

	/// <summary>
	/// In villain mode the new tile is placed left of the new front tile, but the next LateUpdate
	/// moves it to its chain slot at -10 times its index.
	/// </summary>
	public void RemoveBackground(){
		Destroy(activeBackgrounds[0].gameObject);
		activeBackgrounds.RemoveAt (0);

		if (InVillainMode ()) {
			AddBackground (activeBackgrounds [0].transform.position +new Vector3 (-10f, 0, 0));
		} else {
			AddBackground (activeBackgrounds [activeBackgrounds.Count-1].transform.position +new Vector3 (10f, 0, 0));
		}
	}

	public void TurnSkyToDoubleMode(){
		skyChangeTime = 0f;
		SetSkyMode(Color.red);
	}

	public void TurnSkyToGoldMode(){
		skyChangeTime = 0f;
		SetSkyMode(Color.yellow);
	}

	public void TurnSkyToNormalMode(){
		skyChangeTime = 0f;
		SetSkyMode(Color.white);
	}

	void SetSkyMode(Color newColor){
		skyModeColor = newColor;
		sky.color = skyModeColor;
	}

	public void TurnSkyToDoomMode(){
		skyChangeTime = 0f;
		SetSkyMode(Color.black);
	}

	/// <summary>
	/// percentage falls from 1 to 0 as startTime drains, so SmoothStep takes sky's alpha from
	/// maximum toward minimum. With 0 and 1 and a 3 s duration, 1.5 s left gives alpha 0.5. At the
	/// end the new sprite moves onto sky and the mode tint returns.
	/// </summary>
	public void ChangeSkyOnUpdate(){
		if (startTime > 0) {
			float percentage = startTime / duration;
			startTime -= Time.deltaTime;

			sky.color = new Color (1,1,1,Mathf.SmoothStep (minimum, maximum, percentage));
			if (startTime <= 0) {
				sky.sprite = GetActiveBiome().sky;
				sky.color = skyModeColor;
			}
		}
	}

	/// <summary>
	/// Acts once per biome change: the new sky goes onto skyBackground and sky is made opaque white
	/// before ChangeSkyOnUpdate fades its alpha.
	/// </summary>
	public void ChangeSkySlow(){
		if(skyType != GetActiveBiome().biomeType){
			skyType = GetActiveBiome ().biomeType;
			startTime = duration;
			skyBackground.sprite = GetActiveBiome().sky;
			sky.color = new Color (1, 1, 1, 1);
		}
	}

	void LateUpdate(){
		ChangeSkyOnUpdate ();

		if (!IsMainLocation()) {
			return;
		}

		if (GetLevelManager().IsMoving()) {
			if(InVillainMode()){
				// Connector tiles start the sky fade when they cross x = -5; ChangeSkySlow ignores
				// repeat calls for the same biome.
				for(int i=0; i<activeBackgrounds.Count; i++){
					if(activeBackgrounds[i].connector){
						if(activeBackgrounds[i].transform.position.x >= -5){
							ChangeSkySlow();
						}
					}
				}

				if (activeBackgrounds.Count > 0) {
					// The check runs before this frame's move, so a removed tile is replaced
					// before the chain is re-laid from the new front tile.
					if (activeBackgrounds [0].transform.position.x > 15f) {
						RemoveBackground ();
					}
					activeBackgrounds [0].transform.Translate (Vector3.right * Time.deltaTime * GetLevelManager ().GetMoveSpeed ());
					for (int i = 1; i < activeBackgrounds.Count; i++) {
						// Only the front tile is moved and the others are snapped to it, so the
						// spacing stays exact whatever the frame time.
						activeBackgrounds [i].transform.position = activeBackgrounds [0].transform.position + new Vector3 (-10 * i, 0f, 0f);
					}
				}
			}else{
				for(int i=0; i<activeBackgrounds.Count; i++){
					if(activeBackgrounds[i].connector){
						if(activeBackgrounds[i].transform.position.x <= -5){
							ChangeSkySlow();
						}
					}
				}

				if (activeBackgrounds [0].transform.position.x < -25f) {
					RemoveBackground ();
				}
				activeBackgrounds [0].transform.Translate (Vector3.left * Time.deltaTime * GetLevelManager ().GetMoveSpeed ());
				for (int i = 1; i < activeBackgrounds.Count; i++) {
					activeBackgrounds [i].transform.position = activeBackgrounds [0].transform.position + new Vector3 (10 * i, 0f, 0f);
				}
			}
		}
	}
}
