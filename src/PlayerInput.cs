/*
 * Turns device input into lane changes and speed for the player car. Start reads the steering mode
 * and the car's upgrade levels from PlayerPrefs. Each frame, forward tilt is eased into
 * GameManager.speedMultiplier. Lane changes come from sideways tilt in mode 0, from arrow buttons
 * via buttonDirection in mode 1, and otherwise from TouchSteering. A repeat delay based on
 * lastTick limits how often a lane change can happen.
 */
using UnityEngine;

public class PlayerInput : SingletonBehaviour<PlayerInput> {

	private Vector3 _touchCoords;
	private float _horizontal;
	private float lastTick = 0;	

	public int buttonDirection = 0;
	
	public GameObject[] arrows;
	public GameObject wheel;
	
	[Range(0f, 1f)] public float steering = 1;
	
	private float minTick = 0.965f;
	
	public float speedChangeResponsiveness = 2.5f;

    private CarBehaviour carBehaviour {

        get { return GameManager.instance.playerCarBehaviour; }
    }

    int steeringMode = 0;
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// With steering 1 this gives 0.985. Update recomputes it every frame, so the car-based
		// steering set below takes effect.
		minTick = steering * 0.02f + 0.965f;
		
		steeringMode = PlayerPrefs.GetInt("steering", 0);

		if(steeringMode == 1){
			foreach(GameObject arrow in arrows){
				arrow.SetActive(true);
			}
			wheel.SetActive(false);
		}
		else if(steeringMode == 2){
			wheel.SetActive(true);
		}
		else if(steeringMode == 0){
			wheel.SetActive(false);
		}
		
		car = PlayerPrefs.GetInt("car", 0);
		
		// For car 2 with handling level 3: 0.3 + 0.3 + 0.15 = 0.75.
		steering = 0.3f + car * 0.15f + PlayerPrefs.GetInt("c_uh" + car, 0) * 0.05f;
		
        // For car 2 with speed level 4: 1.1 + 0.1 + 0.1 = 1.3, the top of the speed multiplier
        // range.
        vMax = 1.1f + car * 0.05f + PlayerPrefs.GetInt("c_us" + car, 0) * 0.025f;
		speedChangeResponsiveness += 0.5f * PlayerPrefs.GetInt("car",0) + PlayerPrefs.GetInt("c_ub" + car, 0) * 0.075f;
	}
	
	private float vMax = 0;
	
	private int car;
	
	void Update () {
		
		minTick = steering * 0.02f + 0.965f;
		
		if(GameManager.instance.playerCarBehaviour == null)
            return;
		
		Vector3 input = Input.acceleration;
		
		float x = input.x;
		
		// The axes are swapped so that input.y holds the sideways tilt.
		input.x = -input.y;
		input.y = x;
		
        // Forward tilt is scaled by 1.5 and clamped to between 0.675 and vMax. The multiplier then
        // moves toward that value at a rate set by speedChangeResponsiveness.
        GameManager.instance.speedMultiplier = Mathf.Lerp(GameManager.instance.speedMultiplier, Mathf.Clamp(-Input.acceleration.z * 1.5f, 0.675f, vMax), Time.deltaTime * speedChangeResponsiveness);

        if (steeringMode == 0)
        {
			
			// Apply input to X axis
			if(input.y < -_min_Y_Accel){
				float val = Mathf.Abs(input.y);
				val = Mathf.Clamp(val, 0, _max_Y_Accel);
				// Left tilt is scaled by 0.8 and right tilt by 0.6. Tilt of 0.3 to the right gives
				// 0.3, which becomes 1.35 after the ×4.5 and is clamped to minTick.
				_horizontal = -0.8f * (val / _max_Y_Accel);
			}else if(input.y > _min_Y_Accel){
				float val = Mathf.Abs(input.y);
				val = Mathf.Clamp(val, 0, _max_Y_Accel);
				_horizontal = 0.6f * (val / _max_Y_Accel);
			}else{
				_horizontal = 0;
			}
			
			_horizontal = Mathf.Clamp(_horizontal * 4.5f, -minTick, minTick);
			
			// Stronger tilt means a shorter repeat delay: |h| 0.5 allows a change every 0.5 s.
			// Values of 0.1 or less are ignored.
			if(Time.time - lastTick > (1f - Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal) > 0.1f){
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal), false);
				lastTick = Time.time;
			}
		}
		else if(steeringMode == 1){
			// In button mode the delay is fixed at 1 − minTick, for example 0.015 s when minTick
			// is 0.985.
			if(buttonDirection == 1 && Time.time - lastTick > (1f - minTick)){
				lastTick = Time.time;
                carBehaviour.ChangeTrack(1, false);
			}
			if(buttonDirection == -1 && Time.time - lastTick > (1f - minTick)){
				lastTick = Time.time;
                carBehaviour.ChangeTrack(-1, false);
			}
		}else{	
			
			// The wheel value is negated and clamped, then uses the same delay and dead zone as
			// tilt mode.
			_horizontal = -Mathf.Clamp(TouchSteering.instance.steerValue, -minTick, minTick);
			
			if(Time.time - lastTick > (1f - Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal) > 0.1f){
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal), false);
				lastTick = Time.time;
			}
		}
	}
	
	private float _max_Z_Accel = 0.3f;
	
	private float _min_Y_Accel = 0.05f;
	private float _max_Y_Accel = 0.6f;
}
