/*
 * Keeps the player's persistent statistics as one SaveData object, serialised to JSON under a
 * single PlayerPrefs key. On wake it loads and parses that string, or builds fresh data with a new
 * GUID and writes it at once. A failed parse also falls back to fresh data. Uploading posts the
 * last serialised JSON and an MD5 of it plus a key to a score endpoint from a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerPrefController : MonoBehaviour {

	public static PlayerPrefController inst;

	string jsonData;

	public SaveData saveData; // Only hold all the information in the main saveData
	public static float saveDataVersion = 0.02f; // Version of the save data, for re-compatibility

	public string saveKey = "TunnelSaveData"; // Unique save name

	public float autoSaveFrequency = 8f; // Seconds between autosaving

	public string scoreboardURL = "http://www.tunnelscores.example/postusersavedata.php";
	private string secretKey = "YOUR_SECRET_KEY";

	void Awake () {
		inst = this;

		// Import
		if (PlayerPrefs.HasKey (saveKey)) {
			Load ();
		}
		else {
			InitSaveData ();
		}
	}

	void Start () {


	}

	void AutoSave () {
		// The upload sends jsonData, so saving first makes it current.
		Save ();
		UploadSaveData ();
	}

	// Setup new save data
	private void InitSaveData () {
		saveData = new SaveData ();
		saveData.id = GetUniqueID();
		saveData.firstPlayedDate = DateTime.Now;
		Save ();
	}

	[ContextMenu("Load")]
	private void Load () {
		jsonData = PlayerPrefs.GetString(saveKey);
		
		try {
			saveData = JsonMapper.ToObject<SaveData> (jsonData);
			saveData.Load();
		}
		catch {
			Debug.LogError ("PLAYER PREFS CORRUPTED");
			// Any exception from parsing or from SaveData.Load discards the stored data, and the
			// new data immediately overwrites the key.
			InitSaveData();
		}
	}
	private void ImportLoadedData () {
	}

	[ContextMenu("Save")]
	public void Save () {
		saveData.Save();
		
		jsonData = JsonMapper.ToJson (saveData);
		PlayerPrefs.SetString (saveKey, jsonData);

		PlayerPrefs.Save ();
	}

	[ContextMenu("Destroy Save Data")]
	public void DestroySaveData () {
		Debug.Log ("SERWR");
		// InitSaveData writes fresh data and the key is then deleted, so memory holds new data
		// while storage stays empty until the next Save.
		InitSaveData ();
		PlayerPrefs.DeleteKey (saveKey);
	}


	public void UploadSaveData() {
		// An upload needs an id, so an empty id gets a new GUID first.
		if (saveData.id == string.Empty) {
			print ("BUG! HERE! LOOK!");
			saveData.id = GetUniqueID();
		}
		StartCoroutine(UploadSaveDataCR());
	}
	private IEnumerator UploadSaveDataCR() {
		// The hash covers jsonData as last set by Save or Load, not the current saveData, so an
		// upload should follow a Save.
		string hash = MD5.Md5Sum(jsonData + secretKey);

		WWWForm form = new WWWForm();
		form.AddField("hash", hash);
		form.AddField("jsonData", jsonData);
		
		WWW hs_post = new WWW(scoreboardURL, form);
		yield return hs_post;
		// Only the request's error string is checked. On success the hosting web page's
		// InitLeaderboard function is called.
		if(hs_post.error != null) {
			print ("There was an error posting the high score: " + hs_post.error);
		}
		else {
			Application.ExternalCall("InitLeaderboard");
			print ("POSTED!");
		}
	}

	public string GetUniqueID () {
		return System.Guid.NewGuid().ToString();
	}
}

[System.Serializable]
public class SaveData {

	// Data information
	public float saveDataVersion;
	public int totalSessionCount;
	public int totalPlayCount;
	public float totalPlayTime;
	public float totalDistance;
	public int totalTimesCompleted;

	// Mode Data
	public GameModeData titleScreenStats;
	public GameModeData survivalMode1Stats;
	public GameModeData survivalMode2Stats;
	public GameModeData survivalMode3Stats;
	public GameModeData minimalModeStats;

	// Player Data
	public string username = string.Empty;

	// Login Data
	public string id = string.Empty;

	// Time Tracking
	public DateTime firstPlayedDate = System.DateTime.Now;
	public DateTime lastPlayedDate = System.DateTime.Now;

	public SaveData () {
		saveDataVersion = PlayerPrefController.saveDataVersion;

		// Setup game mode data
		titleScreenStats = new GameModeData ();
		survivalMode1Stats = new GameModeData ();
		survivalMode2Stats = new GameModeData ();
		survivalMode3Stats = new GameModeData ();
		minimalModeStats = new GameModeData ();
	}

	public void Save () {
	}
	public void Load () {

	}

	public GameModeData GetGameModeDataByGameModeName(string gameModeName) {
		if (gameModeName == "Title Screen") {
			return titleScreenStats;
		} else if (gameModeName == "Survival 1") {
			return survivalMode1Stats;
		} else if (gameModeName == "Survival 2") {
			return survivalMode2Stats;
		} else if (gameModeName == "Survival 3") {
			return survivalMode3Stats;
		} else if (gameModeName == "Minimal") {
			return minimalModeStats;
		} else {
			// An unknown name gets a new GameModeData that belongs to no field, so changes to it
			// are not saved.
			return new GameModeData();
		}
	}
}

// Sub object of saveData, holds information about different modes
[System.Serializable]
public class GameModeData {

	public DateTime firstPlayedDate;
	public DateTime lastPlayedDate;

	public int timesPlayed;
	public float totalTime;
	public float totalDistance;
	public float highScore;

	public float timesCompleted;
	public bool overallCompleted;
	public bool locked = true;

	public List<GameModeRecord> gameModeRecords = new List<GameModeRecord>();
}
