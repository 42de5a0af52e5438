/*
 * Draws a shrinking time bar and measures elapsed gameplay time from Time.timeSinceLevelLoad.
 * StartTime resets and starts the clock, Pause and Resume accumulate paused time that is
 * subtracted from every reading, and SetTimeDuration must run first so the shrink rate and Toggle
 * interval are known. Toggle then acts as a repeating alarm.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	bool isStarted = false;
	public bool isPaused = false;
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	private float timeDelay;
	private float offsetx;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	private Rect timebar_rect;

	void Awake()
	{
		texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof (Texture2D));
		texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof (Texture2D));
		texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof (Texture2D));
		timebar_rect = new Rect(Utils.getX(525),Utils.getY(25) ,Utils.getX(texture_gameplay_timebar.width),Utils.getX(texture_gameplay_timebar.height));
	}

	public void ResetTime()
	{
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}

	void OnGUI() {
		GUI.depth = 2;
		DrawBackground(520,20,texture_gameplay_timerbar_back,-5,-5);
		DrawTimeBarBackground(525,25,texture_gameplay_timebar,-5,-5);
		DrawBackground(445,0,texture_gameplay_timebar_clock,-10,-10);
	}


	void DrawBackground(float x, float y, Texture2D texture_,float offsetX,float offsetY)
	{
		offsetX = texture_.width * (offsetX/100.0f);
		offsetY = texture_.height * (offsetY/100.0f);
		GUI.DrawTexture(new Rect(Utils.getX(x),Utils.getY(y), Utils.getX(texture_.width), Utils.getY(texture_.height+offsetY)), texture_);
	}

	void DrawTimeBarBackground(float x, float y, Texture2D texture_,float offsetX,float offsetY)
	{
		offsetX = Utils.getX(texture_.width) * (offsetX/100.0f);
		offsetY = Utils.getY(texture_.height) * (offsetY/100.0f);
		if (!isPaused && isStarted) {
			// Width shrinks linearly with unpaused elapsed time; texture width 200 with
			// SetTimeDuration(20) gives offsetx 10, so each second removes Utils.getX(10) from the
			// bar.
			timebar_rect.width =  Utils.getX(texture_gameplay_timebar.width) - ( Utils.getX(offsetx) * (float)(Time.timeSinceLevelLoad - start- paused_seconds));
		}
		GUI.DrawTexture(timebar_rect, texture_);
	}

	public void reset(){

		ResetTime ();
		isStarted = false;
		isPaused = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		start=Time.timeSinceLevelLoad;
		
		startTime=0;
	}

	public void StartTime()
	{
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}

	public void Pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
		
	}

	public void Resume()
	{
		isPaused = false;
		// Adds the length of this pause, so elapsed readings exclude it; paused at 30 s and
		// resumed at 34 s adds 4.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
		offsetx = texture_gameplay_timebar.width/timeDelay;
	}

	public void Increment(float t)
	{
		start = start + t;
		// Moving start later shortens elapsed time; if it passes the current time elapsed would be
		// negative, so the timer resets and stays stopped until StartTime.
		if(start > Time.timeSinceLevelLoad)
		{
			reset();
		}
	}

	public void Decrement(float t)
	{
		start = start - t;
		if(start < 0)
		{
			reset();
		}
	}

	public int GetElapsedTime()
	{

		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		} else {
			// While paused, returns the value from the last unpaused call to this method or
			// Toggle.
			return (int)seconds;
		}
	}

	public bool Toggle()
	{

		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// Fires once per timeDelay: with timeDelay 5, a reading of 5.2 returns true and moves
			// startTime to 5.2, so the next true comes at 10.2 or later.
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			return false;
		} else {
			return false;
		}
	}
	
}
