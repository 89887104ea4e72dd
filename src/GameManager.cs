/*
 * Runs the round: a half-second start delay, the score and difficulty level, and the game-over
 * screen. Handlers registered through AddEventHandler go to the shared NotificationCenter and are
 * also kept in handlers, so OnDestroy can unhook them. The "GameOver" notification drives
 * doGameOver, which stores a new best score and plays the end-screen tweens. A second later it
 * shows an ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : Singleton<GameManager>
{

	NotificationCenter center;
	Dictionary<String ,EventHandler> handlers;

	private int bestScore;
	private GoogleMobileADScript GoogleADMob;
	public Transform bloodEffect;
	public bool isGameOver=false;
	public TweenPosition GameOverMove;
	public UILabel ScoreLabel;
	private int score;
	public bool isGameBegin;
	private float startPadding;

	public UILabel gameOverScore;
	public UILabel gameOverBestScore;
	public TweenScale gameSceneDis;
	public TweenScale resetButtonScale;
	public TweenScale exitButtonScale;

	public int Stronger=1;

	void Awake()
	{
		handlers = new Dictionary<string, EventHandler>();
		center = NotificationCenter.GetInstance();
		bestScore=PlayerPrefs.GetInt("best",0);
	}
	void OnDestroy()
	{
		foreach (KeyValuePair<string, EventHandler> kvp in handlers)
		{
			center.RemoveEventHandler(kvp.Key, kvp.Value);
		}
	}
	public void AddEventHandler(string name, EventHandler handler)
	{

		center.AddEventHandler(name, handler);
		// Handlers for the same name are combined rather than replaced, so OnDestroy removes every
		// one that was added.
		handlers[name] = handlers.ContainsKey(name) ? handlers[name] + handler : handler;
	}

	public void RemoveEventHandler(string name, EventHandler handler)
	{

		center.RemoveEventHandler(name, handler);
		handlers[name] -= handler;
	}

	// Use this for initialization
	void Start ()
	{
		AddEventHandler("GameOver",doGameOver);
		ScoreLabel.text=score.ToString();
		GoogleADMob = GameObject.Find("GoogleADMob").GetComponent<GoogleMobileADScript>();
		// The banner is hidden shortly after the scene starts and is shown again only by
		// PrepareAD.
		Invoke("hideads",0.2f);
	}

	void hideads()
	{
		GoogleADMob.GetBanner().Hide();
	}
	// Update is called once per frame
	void Update ()
	{
		if (!isGameBegin)
		{
			startPadding += Time.deltaTime;
			if (startPadding >= 0.5f)
			{
				startPadding =0f;
				isGameBegin=true;

			}

		}
	}

	public void ShowBloodEffect(Vector3 pos)
	{
		Transform target = PathologicalGames.PoolManager.Pools ["HeroPool"].Spawn(bloodEffect,pos,Quaternion.identity);
		target.GetComponent<ParticleSystem> ().Play ();
	}


	private void doGameOver(object sender , EventArgs e)
	{
		// The flag makes any repeated GameOver post do nothing.
		if (!isGameOver)
		{
			gameOverScore.text= ScoreLabel.text;
			if (score >bestScore)
			{
				bestScore = score;
				PlayerPrefs.SetInt("best",bestScore);
				PlayerPrefs.Save();

			}

			gameOverBestScore.text = bestScore.ToString();
			GameOverMove.Play();
			gameSceneDis.Play();
			resetButtonScale.Play();
			exitButtonScale.Play();
			StartCoroutine (PrepareAD());
			isGameOver = true;
		}
	}




	public IEnumerator PrepareAD()
	{
		yield return new WaitForSeconds (1f);

		// Range(0, 10) returns 0 to 9, so values 0 to 2 show an interstitial about 30% of the
		// time; otherwise the banner is shown.
		if (UnityEngine.Random.Range (0, 10) < 3) {
			GoogleADMob.ShowInterstitial ();
		} else {
			GoogleADMob.GetBanner ().Show ();
		}

	}

	public void addScore(int padding)
	{
		score += padding;
		ScoreLabel.text=score.ToString();
		// The checks run in order and each raises the level by one step, so one large gain can
		// climb several levels in one call. For example, from Stronger 1 a score of 120 passes the
		// 50 and 100 checks and ends at 3.
		if(score > 20 && Stronger ==0)
		{
			Stronger=1;

		}
		if(score > 50 && Stronger ==1)
		{
			Stronger=2;
			
		}

		if(score > 100 && Stronger ==2)
		{
			Stronger=3;
			
		}

		if(score > 170 && Stronger ==3)
		{
			Stronger=4;
			
		}

		if(score > 250 && Stronger ==4)
		{
			Stronger=5;
			
		}
	}
}
