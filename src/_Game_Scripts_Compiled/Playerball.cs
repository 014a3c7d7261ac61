/*
 * Handles what the player's ball touches and the effects tied to it. OnTriggerEnter sends on by
 * tag: eating a pellet scores, builds the pellet combo, counts toward growing a body part and may
 * re-arm the near-tail bonus; touching the body ends the game; touching the tail starts a delayed
 * bonus coroutine; checkpoints are passed to the game manager. The near-tail state is shared
 * between OnTriggerEnter and PassNearTailSlightlyDelayed through alreadyPassedNearTail,
 * bodyLengthWhenPassNearTail, CoroutineIsRunning and nearTailCoroutine. UpdateTrailEffect and
 * TurnOffEffectsGradually switch the trail between its normal and shield looks, and KillEnemy
 * scores an enemy kill with an on-screen number.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;



public class Playerball : MonoBehaviour {

	private float curYspeed;
	private float prevYspeed;

	public GameObject particleBallSmashed;

	public GameManager gameManager;

	public GameObject shadowProjector;

	public CamMover camMover;
	public PlayerController playerController;

	public SleekRender.SleekRenderSettings sleekSettingsObj;

	public FadeOutManager fadeManager;

	public TrailRenderer trailRend;

	private float minSpeedToShowTrail;
	private float currentBallSpeed;

	private float trailWidthNormal;
	private float trailWidthShield;
	private float trailTimeNormal;
	private float trailTimeShield;

	public Color trailColorNormal;
	public Color trailColorShield;

	public ParticleSystem reactionParticle1;

	public GameObject particleKillEnemy;

	public GameObject shieldEffect;
	public GameObject shieldEffect_Smoke;

	public GameObject particleSweat;

	public GameObject scoreFeedback3dText;

	private int pointsForEnemyKilled;

	public AudioClip sound_ScorePoints;
	public AudioClip sound_DestroyObst;

	private float bufferTimeBeforeEnemyRespawn;

	public int pelletsNeededToGainBodypart;
	private int pelletsRemainingForNextBodypart;

	private bool alreadyPassedNearTail;
	private int bodyLengthWhenPassNearTail;

	private bool tailBonusEnabled;

	private bool CoroutineIsRunning;
	private Coroutine nearTailCoroutine;

	// Use this for initialization
	void Start () {


		minSpeedToShowTrail = 1f;
		pointsForEnemyKilled = 25;
		trailWidthNormal = 1.5f;
		trailWidthShield = 3f;
		trailTimeNormal = 0.3f;
		trailTimeShield = 0.5f;


		// Level is clamped to 0-100 and divided by 20, then subtracted from 5 and clamped to 1-10.
		// Level 40 gives 5-2 = 3, and level 80 or more gives 1.
		float levelNum = Mathf.Clamp ( GameManager.currentLevel , 0 , 100 ) / 20.0f;
		float settingNum = 5f - levelNum;
		bufferTimeBeforeEnemyRespawn = Mathf.Clamp ( settingNum , 1f , 10f );

		pelletsRemainingForNextBodypart = pelletsNeededToGainBodypart;

		alreadyPassedNearTail = false;
 	}



	void OnEnable () {
		prevYspeed = 0;
	}

	void Update () {


	}

	void FixedUpdate () {
	}


	public void EnableTrail () {
	}

	void DieFromBumpIntoBody () {
		Debug.Log ( Time.time + " - PLAYERBALL >> DIE FROM BUMP INTO BODY");

		if (!GameManager.hapticsDisabled) {
			MMVibrationManager.Haptic (HapticTypes.Failure);
		}
		reactionParticle1.transform.position = transform.position;
		reactionParticle1.Play ();
		gameManager.GameOver ();
		this.enabled = false;
	}


	public void UpdateTrailEffect ( bool shieldOn ) {

		ParticleSystem.EmissionModule bubblesEmission = shieldEffect.GetComponent<ParticleSystem>().emission;
		// The bubble emission is set to 4 before the shield effect is switched on or off.
		bubblesEmission.rateOverTime = 4;

		shieldEffect.SetActive ( shieldOn );

		// Update effects
		if (shieldOn) {
			
			trailRend.startWidth = trailWidthShield;
			trailRend.startColor = trailColorShield;
			trailRend.time = trailTimeShield;
		} else {
			
			trailRend.startWidth = trailWidthNormal;
			trailRend.startColor = trailColorNormal;
			trailRend.time = trailTimeNormal;
		}

	}

	public System.Collections.IEnumerator TurnOffEffectsGradually ( float duration ) {
		ParticleSystem.EmissionModule bubblesEmission = shieldEffect.GetComponent<ParticleSystem>().emission;
		// Bubbles stop at once, while the trail shrinks from shield width and time back to the
		// normal values over the duration.
		bubblesEmission.rateOverTime = 0;

		float trWide = trailWidthShield;
		float trNarrow = trailWidthNormal;
		float timeLong = trailTimeShield;
		float timeShort = trailTimeNormal;



		// Step is deltaTime/duration, with deltaTime read only once. For a duration of 0.5 s at
		// 0.02 s per frame, step is 0.04, giving about 25 frames of interpolation.
		float step = 1/(duration/Time.deltaTime);
		for (float progress = 0;  progress < 1; progress += step) {
			trailRend.startWidth = Mathf.Lerp ( trWide, trNarrow, progress );
			trailRend.time = Mathf.Lerp (timeLong , timeShort, progress);
			yield return new WaitForEndOfFrame();
		}

	}


	void OnTriggerEnter ( Collider other ) {
		switch (other.tag) 
		{
		case "PlayerBody":
			Debug.Log ( Time.time + " - PLAYER BUMPED INTO HIS OWN BODY ! ===========================");
			DieFromBumpIntoBody ();
			// If the near-tail bonus is still in its short delay, it is stopped and its text
			// hidden, so no bonus is awarded after death.
			if (CoroutineIsRunning) {
				if (nearTailCoroutine != null) {
					StopCoroutine (nearTailCoroutine);
				}
				CoroutineIsRunning = false;
				this.scoreFeedback3dText.SetActive (false);
			}
			break;

		case "PlayerTail":
			// Needs the bonus switched on through SetTailBonusEnabled, and it fires only once
			// until the body has grown enough to re-arm it further down.
			if (!alreadyPassedNearTail && tailBonusEnabled) {
				Debug.Log (Time.time + " - PLAYER TOUCHED HIS TAIL ! ================= " + other.gameObject.name);
                nearTailCoroutine = StartCoroutine(PassNearTailSlightlyDelayed(other.gameObject));
            }
			break;

		case "Pellet":

			int pointsFromPellet = 1;
			gameManager.UpdateScore (pointsFromPellet);
			gameManager.DecrementTotalPellets ();
			// The pellet is retagged and hidden rather than destroyed, so passing over it again
			// hits the "DeadPellet" case, which resets the combo.
			other.gameObject.tag = "DeadPellet";
			other.gameObject.GetComponent<MeshRenderer> ().enabled = false;

			// Pitch rises 3% per pellet in the current combo, e.g. a combo of 10 plays at 1.3.
			float pitchPercent = 1 + ( GameManager.pelletCombo * 0.03f );
			gameManager.PlaySoundFromSource1 ( sound_ScorePoints , pitchPercent );

			if (!GameManager.hapticsDisabled) {
				if (GameManager.usingStrongHaptics) {
					MMVibrationManager.Haptic (HapticTypes.LightImpact);		
				} else {
					MMVibrationManager.Haptic (HapticTypes.Selection);		
				}
			}

			pelletsRemainingForNextBodypart -= 1;

			// The total was already decremented above, so eating the last pellet does not add a
			// body part even when the counter reaches zero.
			if (pelletsRemainingForNextBodypart <= 0 && gameManager.GetTotalPellets() > 0) {
				playerController.AddBodyPart ();
				pelletsRemainingForNextBodypart = pelletsNeededToGainBodypart;
			}

			GameManager.pelletCombo += 1;

			// Re-arms the near-tail bonus once the body is more than 2 parts longer than when the
			// last bonus was given, e.g. after a bonus at 5 parts, it re-arms at 8.
			if (playerController.GetBodyPartsNumber () > bodyLengthWhenPassNearTail + 2 ) {
				alreadyPassedNearTail = false;
			}

			break;

		case "DeadPellet":
			GameManager.pelletCombo = 0;

			playerController.MouthOoh ();
			break;

		case "Checkpoint" :
			other.gameObject.SetActive (false);
			gameManager.PassCheckpoint ();
			break;

		default: break;

		}
	}

	/// <summary>
	/// Positions and fills the shared feedback text first, then waits 0.06 s before scoring and
	/// showing it, which leaves time for a body hit to cancel it.
	/// </summary>
	public System.Collections.IEnumerator PassNearTailSlightlyDelayed ( GameObject tailObject ){

		CoroutineIsRunning = true;

		Vector3 feedbackPosition;
		feedbackPosition = tailObject.transform.position + new Vector3 ( 0 , 20, 0);
        scoreFeedback3dText.transform.position = feedbackPosition;

        var textRef = scoreFeedback3dText.GetComponentInChildren<SuperTextMesh>();

        string nearTailText = NearTailText ();
        // The displayed "+ 100" matches the 100 points added after the wait.
        textRef.text = nearTailText + "\n+ " + 100;

		alreadyPassedNearTail = true;


		yield return new WaitForSeconds (.06f);

		gameManager.UpdateScore (100);
		scoreFeedback3dText.SetActive (true);

		particleSweat.SetActive (true);

		if (!GameManager.hapticsDisabled) {
			MMVibrationManager.Haptic (HapticTypes.Success);
		}

		gameManager.PassNearTail ();

		// Stores the body length for the re-arm check in the Pellet case.
		bodyLengthWhenPassNearTail = playerController.GetBodyPartsNumber ();
		CoroutineIsRunning = false;


	}

	public string NearTailText () {
		string newText = "";

		// The int overload of Random.Range returns 0-4, one per phrase.
		switch (Random.Range (0, 5)) {

		case 0: newText = "THAT WAS\nCLOSE!";
			break;

		case 1: newText = "RISKY!";
			break;

		case 2: newText = "DANGER\nBONUS!";
			break;

		case 3: newText = "PHEW!";
			break;

		case 4: newText = "HELLO\nTAIL!";
			break;
				
		default: newText = "NEAR\nMISS!";
			break;
		}


		return newText;
	}

	public void KillEnemy ( GameObject colObj ) {
		Debug.Log (Time.time + " - FUNCTION : Destroy Enemy");

		GameManager.enemyCombo += 1;

		// The combo is incremented first, so kills in one combo score 25, 50, 75 and so on.
		int pointsGainedFromEnemy = pointsForEnemyKilled * GameManager.enemyCombo;
		Vector3 feedbackPosition =colObj.transform.position + Vector3.up * 16;
		// Unlike the near-tail bonus, each kill instantiates its own copy of the feedback text, so
		// several can show at once.
		GameObject feedbackInstance = Instantiate (scoreFeedback3dText, feedbackPosition, Quaternion.identity);

		SuperTextMesh textRef = feedbackInstance.GetComponentInChildren<SuperTextMesh>();
		textRef.text = "+" +  pointsGainedFromEnemy.ToString();
		textRef.size = 12f;

		var feedbackRef = feedbackInstance.GetComponentInChildren<TextAnim>();
		feedbackRef.enabled = true;

		gameManager.UpdateScore (pointsGainedFromEnemy);
		// The slow-motion coroutine is started on gameManager, so it runs as that object's
		// coroutine.
		gameManager.StartCoroutine (gameManager.SlomoEffect (0.10f, 1.25f));
		Instantiate (particleKillEnemy, colObj.transform.position, colObj.transform.rotation).SetActive (true);

		if (!GameManager.hapticsDisabled) {
			MMVibrationManager.Haptic (HapticTypes.HeavyImpact);
		}

		gameManager.PlaySoundFromSource3 ( sound_DestroyObst, 1 );

	}

	/// <summary>
	/// tailBonusEnabled starts false, so no near-tail bonus is given until this is called with
	/// true.
	/// </summary>
	public void SetTailBonusEnabled ( bool status ) {
		tailBonusEnabled = status;
	}

	void OnCollisionExit2D(Collision2D col) {
	}

	// DEBUGS
	public void HideTrailForCheatHidePlayer ( float minspeed ) {
		// Debug hook that replaces the trail speed threshold of 1 set in Start.
		minSpeedToShowTrail = minspeed;
	}




}
