/*
 * Singleton that owns Time.timeScale: it sets the scale directly or tweens it over real seconds,
 * and tracks an unscaled frame time in realDeltaTime.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {
	
	public static TimeController inst;
	
	public bool tweeningTime;
	public float timeScaleTweenTimer;
	public float timeScaleTweenTime;
	public float lastRealTime;
	public float tweenStartRealTime;
	public float realDeltaTime;
	public float lastTimeScale = 1f;
	public float targetTimeScale = 1f;
	
	void Awake () {
		inst = this;
	}
	
	void Start () {
	
	}
	
	void Update () {
		if(Time.timeScale == 1f)
		{
			realDeltaTime = Time.deltaTime;
		}
		else
		{
			// Wall-clock time since the previous Update, unaffected by timeScale, so a tween keeps
			// progressing while the game is slowed or frozen.
			realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		}
		
		if(tweeningTime)
		{
			timeScaleTweenTimer += realDeltaTime;
			
			if(timeScaleTweenTimer < timeScaleTweenTime)
			{
				// Linear in real time: tweening from 1 to 0.25 over 0.5 s gives 0.625 after 0.25
				// s.
				SetTimeScale(Mathf.Lerp(lastTimeScale, targetTimeScale, timeScaleTweenTimer/timeScaleTweenTime));
			}
			else
			{
				tweeningTime = false;
				SetTimeScale(targetTimeScale);
			}
		}
		
		lastRealTime = Time.realtimeSinceStartup;
		
		if(MainController.inst.pauseController.paused)
		{
			realDeltaTime = Time.deltaTime;
		}
	}
	
	public void ResetTimeScale()
	{
		tweeningTime = false;
		SetTimeScale(1f);
	}
	
	public void SetTimeScale(float timeScale)
	{
		timeScale = Mathf.Clamp(timeScale, 0f, 100f);
		
		Time.timeScale = timeScale;
		// Keeps physics stepping at the same real-time rate as the scale changes; at scale 0.5 the
		// fixed step becomes 0.01.
		Time.fixedDeltaTime = 0.02f * timeScale;
	}
	
	public void TweenTimeScale(float newTargetTimeScale, float tweenTime)
	{
		lastTimeScale = Time.timeScale;
		targetTimeScale = newTargetTimeScale;
		tweenStartRealTime = Time.realtimeSinceStartup;
		timeScaleTweenTimer = 0f;
		timeScaleTweenTime = tweenTime;
		tweeningTime = true;
	}
}
