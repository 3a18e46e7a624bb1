/*
 * Lazily created singleton that holds the current score, a high score, a timer and the longest
 * timer value in memory. PlayerPrefs hold the per-level high score, the star count for each level
 * and overall level progress. ClearScore and ClearTimer first fold the current value into its
 * best, so those bests only rise until SetHighScore reloads from PlayerPrefs.
 */
using UnityEngine;

public class ScoreModel 
{
	private float timer;
	private int score;
	private int highScore; 
	
	private float maxTime;
	
	private ScoreModel()
	{
		timer = 0f;
		score = 0;
		highScore = 0;
		maxTime = 0f;
	}
	
	private static ScoreModel thisModel;
	public static ScoreModel Instance()
	{
		if (thisModel == null) thisModel = new ScoreModel();		
		return thisModel;
	}
	
	public void ClearTimer()
	{
		CheckTimer();
		timer = 0f;	
	}
	
	
	public int AddScore(int term)
	{
		return score += term;
	}
	
	public void SetScore(int toSet){
		score = toSet;
	}
	
	public int Penalize(int term)
	{
		// Clamps at zero: score 3 with term 5 gives 0; score 10 with term 4 gives 6.
		return score = (score - term >= 0) ? score - term : 0;
	}
	
	private void CheckTimer()
	{
		if (timer > maxTime)
		{
			maxTime = timer;
		}
	}
	
	public void  CheckScore()
	{
		if (score > highScore)
		{	
			highScore = score;
		}
	}
	
	public void ClearScore()
	{
		CheckScore();
		score = 0;	
	}
	
	
	
	public void SetHighScore(){
		// The key is the loaded scene name followed by "HighScore"; a missing key gives 0.
		highScore = PlayerPrefs.GetInt(Application.loadedLevelName + "HighScore", 0);
	}
	public void SetHighPref(int high){
		// Writes PlayerPrefs only; the in-memory highScore changes through CheckScore or
		// SetHighScore.
		PlayerPrefs.SetInt(Application.loadedLevelName + "HighScore", high);
	}
	
	public void SaveStarCount(int levelNum, int starNum){
		// Keeps the best star count per level; a missing key reads 0, so the first positive count
		// is stored.
		if(PlayerPrefs.GetInt("Level-" + levelNum) < starNum) {
			PlayerPrefs.SetInt("Level-" + levelNum, starNum);
		}
	}
	public void SaveLevelProgress(int levelNum){
		if(PlayerPrefs.GetInt("LevelProgress") < levelNum){
			PlayerPrefs.SetInt("LevelProgress", levelNum);
		}
		
	}
	
	public int GetStarCount(int levelNum){
		return PlayerPrefs.GetInt("Level-" + levelNum);
	}
	
	public int GetLevelProgress(){
		return PlayerPrefs.GetInt("LevelProgress");
	}

	
	public int HighScore()
	{
		return highScore;	
	}
	
	public float MaxTime()
	{
		return maxTime;
	}
	
	public int GetScore()
	{
		return score;
	}
	
	public float GetTime()
	{
		return timer;	
	}
}
