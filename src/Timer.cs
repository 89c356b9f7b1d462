/*
 * Interval timer on Time.timeSinceLevelLoad: StartTimer records a start time, and each Toggle call
 * reports true once per elapsed timeDelay and counts those firings. Paused spans are summed and
 * subtracted from elapsed time. Stop and ResetTimer clear the start, pauses and counter.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private int toggleCounter;

	public bool isStarted = false;
	public bool isPaused = false;
	private double start = -1;
	private double startTime = -1;
	
	private double seconds = -1;
	private double start_paused_seconds = -1;
	
	private double paused_seconds = -1;

	private float timeDelay = 0;

	public void ResetTimer ()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
		toggleCounter = 0;
	}

	public void ResetToggleCounter()
	{
		toggleCounter = 0;
	}

	public void Stop()
	{
		ResetTimer ();
		isPaused = false;
		isStarted = false;
	}

	public int GetToggleCount()
	{
		return toggleCounter;
	}

	public void StartTimer()
	{
		// A running timer ignores this call, so restarting with a new duration needs Stop first.
		if (isStarted)
			return;

		ResetTimer ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause ()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume ()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}

	public float GetTimeDuration()
	{
		return timeDelay;
	}
	
	//increment to the time lapse
	public void Increment(float t)
	{
		start += t;
		
		if (start > Time.timeSinceLevelLoad) {
			// ResetTimer clears isStarted, so pushing start past the current time stops the timer.
			ResetTimer ();
		}
	}
	
	public void Decrement(float t)
	{
		start -= t;
		
		if (start < 0) {
			ResetTimer();
		}
	}
	
	//get the elapsed time since value of the timer
	public int GetElapsedTime ()
	{
		if (!isPaused && isStarted)
		{
		seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		return (int)seconds;
		}
		
		// While paused or stopped this returns the value last computed.
		return (int)seconds;
	}
	
	//get the elapsed seconds with millisecond precision
	public float GetElapsedSeconds ()
	{
		if (!isPaused && isStarted)
		{
		seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		return (float)seconds;
		}
		
		return (float)seconds;
	}

	
	//will return true if the set duration has passed, if false that means the duration has not come yet
	public bool Toggle()
	{
		if(!isPaused && isStarted)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With timeDelay 2 and a call at 2.1 s elapsed, startTime becomes 2.1, so the next
			// firing needs 4.1 s; intervals count from each firing, not from fixed marks.
			if(seconds - startTime >= timeDelay){
				startTime = seconds;
				toggleCounter ++;
				
				return true;
			}
			
			return false;
		}
		
		return false;
	}
}
