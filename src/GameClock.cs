/*
 * Tracks level time and a separate day cycle with two Timer objects, both advanced each frame by
 * Services.Clock.tpf and activated when TapToPlayTapped arrives. The level length is derived from
 * the gold time plus a silver percentage. LvlGoldElapsed is posted once, when the remaining time
 * drops into the silver window, and the level timer's expiry posts LvlElapsed. AddLvlTime and
 * RemoveLvlTime shift the remaining time and record the old and new values for
 * GameClockAbruptlyChanged listeners.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {

	public static GameClock instance;

	[SerializeField]
	private float dayTime = 10f;
	private float lvlTime;

	private float lvlGoldTime =		120f;
	private float additionalSilverTimePrecentage = 0.25f;
	
	private Timer dayClock;
	private Timer lvlClock;

	public float DayTime		{ 
		get { return dayTime; }
		set { dayTime = value; }
	}
	
	public float LvlGoldTime	{ 
		get { return lvlGoldTime; }
		set{ 
			lvlGoldTime = value; 
			RecalculateLvlTime();
		}
	}

	public float AdditionalSilverTimePrecentage	{ 
		get { return additionalSilverTimePrecentage; }
		set { 
			additionalSilverTimePrecentage = value; 
			RecalculateLvlTime();
		}
	}

	public float LvlTime		{ 
		get { return lvlTime; } 
		private set{ lvlTime = value; }
	}

	private float abruptlyChangedOldRT;
	private float abruptlyChangedNewRT;
	
	public float AbruptlyChangedOldRT {
		get { return abruptlyChangedOldRT; }
		private set { abruptlyChangedOldRT = value; }
	}

	public float AbruptlyChangedNewRT {
		get { return abruptlyChangedNewRT; }
		private set { abruptlyChangedNewRT = value; }
	}

	private float lvlElapsedTime;
	public float LvlElapsedTime {
		get { return lvlElapsedTime; }
		private set { lvlElapsedTime = value; }
	}
    private bool goldPassed;
    private float silverTime;

	private void Awake() {
		if (instance == null) {
			instance = this;
		}
		else {
			Debug.LogError("There can NOT be more GameClocks in scene!");
		}
	}

	private void OnDestroy() {
		if (instance == this) instance = null;
	}




	// Use this for initialization
	void Start () {
		lvlElapsedTime = 0f;

		dayClock =		new Timer();
		dayClock.Time = dayTime;
		dayClock.AutoOff =			false;
		dayClock.TimeIsUpEvent +=	DayElapsed;
		dayClock.Active =			false;

		lvlClock =		new Timer();
		lvlClock.Time = LvlTime;
		lvlClock.AutoOff =			true;
		lvlClock.TimeIsUpEvent +=	LvlElapsed;
		lvlClock.Active =			false;

        goldPassed =                  false;
    
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "TapToPlayTapped");
	}

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "TapToPlayTapped");
    }

    private void TapToPlayTapped(NotificationCenter.Notification n) {
		dayClock.Active = true;
		lvlClock.Active = true;
	}
	
	private void DayElapsed  () { NotificationCenter.DefaultCenter.PostNotification(gameObject, "DayElapsed"); }
	private void LvlElapsed  () { NotificationCenter.DefaultCenter.PostNotification(gameObject, "LvlElapsed"); }
	



	// Update is called once per frame
	void Update () {
		float tpf = Services.Clock.tpf;

		lvlElapsedTime += tpf;

		dayClock.Update(tpf);
		lvlClock.Update(tpf);
        // goldPassed makes this fire only once, even though the condition stays true on every
        // later frame.
        if (lvlClock.RemainingTime < silverTime && !goldPassed) {
            goldPassed = true;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "LvlGoldElapsed");
        }

	}

	private void RecalculateLvlTime() {
		// With the defaults, 120 * (1 + 0.25) = 150 seconds in total and silverTime = 30, so gold
		// ends once 120 seconds have run.
		LvlTime = lvlGoldTime * (1f + additionalSilverTimePrecentage);
        silverTime = LvlTime - lvlGoldTime;
		// The timer is null until Start runs; values set before that are picked up there through
		// LvlTime, and later ones are pushed into the timer, which is then reset.
		if(lvlClock != null) {
			lvlClock.Time = LvlTime;
			lvlClock.ResetTime();
		}
	}

	public float GetLvlRemainingTime() {
		// Reports 0 while the level timer is inactive, as it is until TapToPlayTapped.
		return lvlClock.Active ? lvlClock.RemainingTime : 0;
	}

	private void SetLvlTime(float newRT) {
		AbruptlyChangedOldRT = lvlClock.RemainingTime;
		AbruptlyChangedNewRT = newRT;
		lvlClock.LoadRemainingTime(AbruptlyChangedNewRT);
        NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "GameClockAbruptlyChanged"));
	}

	public void AddLvlTime(float amount) {
		// Clamped to 0..lvlClock.Time: with 140 seconds left of 150, adding 20 yields 150, not
		// 160.
		float newRT = Mathf.Clamp(lvlClock.RemainingTime + amount, 0, lvlClock.Time);
		SetLvlTime(newRT);
        // Must follow SetLvlTime, which stores the old remaining time; in the example above,
        // elapsed time drops by 10, the amount actually added.
        LvlElapsedTime -= newRT - AbruptlyChangedOldRT;
	}

	public void RemoveLvlTime(float amount) {
		AddLvlTime(-amount);
	}
}
