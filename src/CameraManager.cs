/*
 * Eases the camera holder and zoom toward targets each frame, and sets those targets from the
 * location, the hero count and the upside-down cheat.
 */
using UnityEngine;

public class CameraManager : GameClass {

	public Camera mainCamera;
	public Transform cameraHolder;
	public float targetSize;
	public Vector3 targetDestination = new Vector3 (0, 0, 0);

	void Update () {
		// Closes a share of 4 × deltaTime of the gap each frame, about 7% at 60 fps, so the motion
		// slows near the target.
		cameraHolder.position = Vector3.Lerp (cameraHolder.position, targetDestination, Time.deltaTime *4);
		mainCamera.orthographicSize = Mathf.Lerp (mainCamera.orthographicSize, targetSize, Time.deltaTime*4);
	}

	public void MoveMainCamera(Vector3 newPosition){
		targetDestination = newPosition;
	}

	public void UpdateCamera(){
		if (GetCheatManager ().GetCheatByID (CheatID.CheatUpsideDown).IsCheatActive ()) {
			// The upside-down cheat turns the camera 180 degrees and raises it 5 units locally.
			mainCamera.transform.eulerAngles = new Vector3 (0, 0, 180f);
			mainCamera.transform.localPosition = new Vector3 (0, 5f, 0);
		} else {
			mainCamera.transform.eulerAngles = new Vector3 (0, 0, 0);
			mainCamera.transform.localPosition = new Vector3 (0, 0, 0);
		}

		if (!IsMainLocation ()) {
			if (IsBattleLocation ()) {
				targetSize = 7f;
				MoveMainCamera (new Vector3 (2.1f, -2.5f, -15f));
			} else {
				targetSize = 5.7f;
				MoveMainCamera (new Vector3 (-1.2f, -1.75f, -15f));
			}
		} else {
			// The framing grows with hero count: three heroes give size 4.2 + 0.75 = 4.95 and, in
			// good mode, a position of (0, -1.8). Villain mode mirrors x.
			int characterNumber = GetEntityManager ().GetActiveHeroNumber ();
			targetSize = 4.2f + (characterNumber*0.25f);
			if (InVillainMode()) {
				MoveMainCamera (new Vector3 (-0.6f+(0.2f*characterNumber), -1.5f+(-0.1f*characterNumber), -15f));
			} else {
				MoveMainCamera (new Vector3 (0.6f+(-0.2f*characterNumber), -1.5f+(-0.1f*characterNumber), -15f));
			}
		}
	}
}
