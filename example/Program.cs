using UnityEngine;

/// <summary>
/// The start: does the engine host's part. It loads the menu, clicks Play, plays frames with a scripted
/// touch until game over, then clicks Retry, Exit and the menu's Exit, printing what a player would see.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Random.seed = 3;
		Application.LoadLevel("MainScene");
		Say("Menu: Play and Exit");
		Click("Play");
		Say("Play: level " + Application.loadedLevel);
		for (float next = 0f; !GameManager.Instance.isGameOver && Time.time < 600f;)
		{
			Scenes.Touch(Aim(), Time.time % 3f > 0.3f);
			EngineHost.Step();
			if (Time.time >= next)
			{
				Status();
				next += 4f;
			}
		}
		Scenes.Touch(Vector3.zero, false);
		Scenes.Play(1.5f);
		GoogleMobileADScript ad = GameObject.Find("GoogleADMob").GetComponent<GoogleMobileADScript>();
		Say("Game over: score " + Text("GameOverScore") + ", best " + Text("BestScore") + ", ad: " + (ad.interstitials > 0 ? "interstitial" : ad.GetBanner().shown ? "banner" : "none"));
		Click("Retry");
		Say("Retry: level " + Application.loadedLevel);
		Scenes.Play(3f);
		Status();
		Click("Exit");
		Say("Exit: back to " + (Application.loadedLevel == 0 ? "MainScene" : "level " + Application.loadedLevel));
		Click("Exit");
		Say("Menu Exit: quit " + EngineHost.quitRequested);
		return EngineHost.quitRequested ? 0 : 1;
	}

	/// <summary>Drags toward a collectable helper when there is one, else around the centre.</summary>
	static Vector3 Aim()
	{
		foreach (HelperController h in Object.FindObjectsOfType(typeof(HelperController)))
			if (h.isHelper && !h.isActived)
				return h.transform.position;
		return new Vector3(2f * Mathf.Cos(Time.time * 0.6f), 1.5f * Mathf.Sin(Time.time * 0.6f), 0f);
	}

	static void Status()
	{
		HeroPlayerController hero = HeroPlayerController.Instance;
		Say(string.Format("t={0:F0}s score {1}, helper in {2}, hero at {3}, chain {4}, enemies {5}", Time.time, Text("ScoreLabel"), Text("HelperTimeLabel"),
			hero.transform.position, hero.mHelpers.Count - 1, Object.FindObjectsOfType(typeof(EnemyController)).Length));
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	static void Click(string button)
	{
		GameObject g = GameObject.Find(button);
		if (g.GetComponent<NGUI_MainSceneButton>() != null)
			g.GetComponent<NGUI_MainSceneButton>().Clicked();
		else
			g.GetComponent<NGUI_SceneButton>().Clicked();
	}

	static void Say(string line)
	{
		System.Console.WriteLine(line);
	}
}
