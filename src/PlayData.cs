/*
 * Loads one stage of a 6-by-6 room grid and keeps the player's current room in the scene in step
 * with it. Awake picks the stage, parses the dialog file and starts two database loads. The "map"
 * callback fills roomsInfo and roomPos and finds the start room. The "room" callback reads states,
 * events, items, objects, trophies and lightmap flags, spawns each object under per-room
 * containers and then renders the current room. The refresh methods use roomsInfo, roomPos,
 * playerPos and playerRoomId to set the four door controllers, the warp and control towers, the
 * room texture and the lightmaps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using sqlitekit;

public class PlayData : MonoBehaviour
{
	/// <summary>
	/// Signature of SetMapInfo and LoadRoomInfo, which Awake wraps and passes to the loader.
	/// </summary>
	public delegate void CallbackLoadDatabase (SQLiteDB db);

	/// <summary>
	/// Stage number, set in Awake; it selects the Stage map table, filters every other query and
	/// keeps only matching dialog rows.
	/// </summary>
	private int playStatge;

	/// <summary>
	/// Door controllers for the four walls of the one visible room, fetched in Start; every door
	/// method writes through these, so no refresh may run before Start.
	/// </summary>
	private DoorCtrl doorN_Crtl, doorS_Crtl, doorE_Crtl, doorW_Crtl;
	private List<string[]> roomsDBList = new List<string[]> ();
	private List<string[]> itemDBList = new List<string[]> ();
	/// <summary>
	/// Single-entry array handed to LightmapSettings.lightmaps; RefleshMyRoom_All swaps its far
	/// lightmap per room.
	/// </summary>
	private LightmapData[] lightmapdata = new LightmapData[1];

	public Transform roomObjectParent;

	/// <summary>
	/// Filled by SetStateInfo: per row, column 0 state id, 1 object id, 2 state number, 3 state
	/// option, 4 required item id with "0" for none.
	/// </summary>
	public string[,] stateInfo;
	/// <summary>
	/// Filled by SetEventInfo: column 1 holds the owning state id, with "0" for start events, and
	/// columns 3 to 5 are the three values copied into each myEventList entry.
	/// </summary>
	public string[,] eventInfo;
	/// <summary>
	/// Filled by SetObjects, one row per spawned object: object id, room number, type and prefab
	/// name.
	/// </summary>
	public string[,] objectInfo;
	/// <summary>
	/// Filled by SetItemInfo: item id in column 0 and, in column 1, the name that SetObjectState
	/// copies into useItemName.
	/// </summary>
	public string[,] itemInfo;
	/// <summary>
	/// Index i holds the object from database row i; index 0 stays null because SetObjects puts a
	/// placeholder first.
	/// </summary>
	public GameObject[] allObjects;
	/// <summary>
	/// One empty container per grid cell plus index 0; objects are parented by room number, so a
	/// room is shown by activating its container.
	/// </summary>
	public GameObject[] roomObjects = new GameObject[37];
	/// <summary>
	/// Set true for rooms listed in the Lightmap table, which then get their own lightmap instead
	/// of the chapter's shared one.
	/// </summary>
	public bool[] isRoomLightmaps = new bool[37];
	/// <summary>
	/// Maps a grid cell to a roomsInfo row: i for a real room, 0 for an "empty" one, so looking up
	/// an empty neighbour lands on row 0, whose cells stay null and never equal "open".
	/// </summary>
	public int[] roomPos = new int[37];
	/// <summary>
	/// Grid cell of the player, 1 to 36 in rows of six; the door checks find neighbours at minus
	/// six (north), plus six (south), plus one (east) and minus one (west).
	/// </summary>
	public int playerPos;
	/// <summary>
	/// roomsInfo row and roomObjects index of the current room; RefleshMyRoom_All hides the
	/// container at playerOldRoomId and shows this one.
	/// </summary>
	public int playerRoomId;
	public int playerOldRoomId;
	/// <summary>
	/// Each flag tells whether the neighbour's facing door is open; CheckNorthDoor sets
	/// isNextSouthDoor because the north neighbour's door toward this room is its south door, and
	/// likewise for the other three.
	/// </summary>
	public bool isNextNorthDoor, isNextSouthDoor, isNextEastDoor, isNextWestDoor;
	/// <summary>
	/// Rows 1 to 36, one per room: 0 room number, 1 room state such as "start", "empty", "warp",
	/// "control" or "clear", 2 to 5 north, south, east and west door states, 6 HaveKey value, 7
	/// texture name; row 0 is never filled.
	/// </summary>
	public string[,] roomsInfo = new string[37, 8];
	public List<string[]> dialogInfo = new List<string[]> ();
	/// <summary>
	/// Platinum, gold, silver and bronze values, in that order, from the TrophyList row for this
	/// stage.
	/// </summary>
	public int[] trophyInfo = new int[4];

	/// <summary>
	/// Three-value event entries built by SetMyEventList and SetStartEvent.
	/// </summary>
	public List<string[]> myEventList = new List<string[]> ();
	public GameObject cubeRoom;

	public GameObject doorN, doorS, doorE, doorW;
	public GameObject warpTower;
	public GameObject controlTower;
	public AudioClip myEffect;
	/// <summary>
	/// True until LoadRoomInfo has built the room; it is cleared only there.
	/// </summary>
	public bool isLoading = true;

	private TextAsset txtFile;
	/// <summary>
	/// Column order of a Stage table row; SetMapInfo stores query column j in slot j, so the table
	/// must have this order and at most this many columns.
	/// </summary>
	string[] mapColums = { "RoomNumber", "RoomPosition", "RoomState", "DoorNorth", "DoorSouth", "DoorEast", "DoorWest", "HaveKey", "Texture" };

	void Awake ()
	{
		isLoading = true;
		// Without a "Manager_Game" object the stage comes from stored prefs and the dialog
		// defaults to Korean; with one, both come from GameManager.
		if (GameObject.Find ("Manager_Game") == null) {
			playStatge = CryptoPlayerPrefs.GetInt ("PlayStage");
		} else {
			playStatge = GameManager.Instance.myStage;
		}
		// Both loads run as coroutines on the sqlitekitDBLoad component and call back with the
		// opened database; the "room" callback ends by rendering the current room from roomsInfo
		// and playerPos, which the "map" callback fills.
		StartCoroutine ((gameObject.GetComponent ("sqlitekitDBLoad") as sqlitekitDBLoad).LoadDatabase ("map", new CallbackLoadDatabase (SetMapInfo)));
		StartCoroutine ((gameObject.GetComponent ("sqlitekitDBLoad") as sqlitekitDBLoad).LoadDatabase ("room", new CallbackLoadDatabase (LoadRoomInfo)));
		
		// The language name picks the dialog file; any language not listed falls back to English.
		if (GameObject.Find ("Manager_Game")) {
			if (GameManager.Instance.LoadLanguage () == "Korean") {
				txtFile = Resources.Load ("DB/DialogData_Kor") as TextAsset;

			} else if (GameManager.Instance.LoadLanguage () == "Japanese") {
				txtFile = Resources.Load ("DB/DialogData_Jap") as TextAsset;

			} else if (GameManager.Instance.LoadLanguage () == "Spanish") {
				txtFile = Resources.Load ("DB/DialogData_Spa") as TextAsset;
				
			} else if (GameManager.Instance.LoadLanguage () == "French") {
				txtFile = Resources.Load ("DB/DialogData_Fre") as TextAsset;

			} else if (GameManager.Instance.LoadLanguage () == "Arabic") {
				txtFile = Resources.Load ("DB/DialogData_Ara") as TextAsset;
				
			} else if (GameManager.Instance.LoadLanguage () == "German") {
				txtFile = Resources.Load ("DB/DialogData_Ger") as TextAsset;
			} else if (GameManager.Instance.LoadLanguage () == "Indonesian") {
				txtFile = Resources.Load ("DB/DialogData_Ind") as TextAsset;
			} else if (GameManager.Instance.LoadLanguage () == "Portuguese") {
				txtFile = Resources.Load ("DB/DialogData_Por") as TextAsset;
			} else {
				txtFile = Resources.Load ("DB/DialogData_Eng") as TextAsset;
			}

		} else {
			txtFile = Resources.Load ("DB/DialogData_Kor") as TextAsset;
		}
		
		// Parsing filters rows by playStatge, so the stage must already be set, as it is above.
		SetDialogInfo ();
	}

	void Start ()
	{
		// Only this one lightmap slot is used; RefleshMyRoom_All fills its far texture.
		lightmapdata [0] = new LightmapData ();
		doorN_Crtl = doorN.GetComponent<DoorCtrl> ();
		doorS_Crtl = doorS.GetComponent<DoorCtrl> ();
		doorE_Crtl = doorE.GetComponent<DoorCtrl> ();
		doorW_Crtl = doorW.GetComponent<DoorCtrl> ();
	}

	/// <summary>
	/// Turns the comma-separated dialog file into rows and keeps those for this stage in
	/// dialogInfo; lines are split on newlines with blank lines dropped, then split on commas.
	/// </summary>
	void SetDialogInfo()
	{
		List<string[]> initList = new List<string[]>();
		
		string srcText = txtFile.text;
		string[] strList = srcText.Split(new char[]{('\n')}, StringSplitOptions.RemoveEmptyEntries);
		
		for (int i = 0; i < strList.Length; i++)
		{
			initList.Add(strList[i].Split(new char[]{(',')}));
		}
		
		string num = string.Empty;
		// Row 0 is a header and is skipped, and each line needs at least two fields. A blank first
		// cell takes the last non-blank one, and the next loop does the same for the second cell;
		// after both passes, rows "3,12,a" then ",,b" become "3,12,a" and "3,12,b".
		for(int i = 1; i < initList.Count; i++)
		{
			if(initList[i][0] != string.Empty)
			{
				num = initList[i][0];
			}
			else if(initList[i][0] == string.Empty)
			{
				initList[i][0] = num;
			}
		}
		
		string scriptNum = string.Empty;
		for(int i = 1; i < initList.Count; i++)
		{
			if(initList[i][1] != string.Empty)
			{
				scriptNum = initList[i][1];
			}
			else if(initList[i][1] == string.Empty)
			{
				initList[i][1] = scriptNum;
			}
		}
		
		// Matching compares text, so the stage cell must read exactly as playStatge.ToString(),
		// e.g. "3" and not "03".
		foreach (string[] s in initList)
		{
			if(s[0] == playStatge.ToString())
			{
				dialogInfo.Add(s);
			}
		}
	}

	/// <summary>
	/// Map callback: reads rooms 1 to 36 from this stage's table, then derives roomsInfo, roomPos
	/// and the start room.
	/// </summary>
	void SetMapInfo (SQLiteDB db)
	{
		SQLiteQuery query;
		string queryString = string.Empty;
		
		List<string[]> initRoomsList = new List<string[]> ();
		// Placeholder so that the list index equals the room number.
		initRoomsList.Add (new string[1]);
		for (int i=1; i<37; i++) {
			queryString = "SELECT * FROM Stage" + playStatge + " WHERE RoomNumber='" + i + "'";
			query = new SQLiteQuery (db, queryString);
			string[] rooms = new string[mapColums.Length];
			// With no matching row the slot array stays all null; with several rows the last one
			// wins.
			while (query.Step()) {
				for (int j = 0; j < query.Names.Length; j++) {
					// Each value becomes a string: integers and text as they are, anything else
					// through GetDouble.
					int type = query.GetFieldType (query.Names [j]);
					if (type == (int)SQLiteQuery.FieldType.SQLITE_INTEGER) {
						rooms [j] = query.GetInteger (query.Names [j]).ToString ();
					} else if (type == (int)SQLiteQuery.FieldType.SQLITE_TEXT) {
						rooms [j] = query.GetString (query.Names [j]);
					} else {
						rooms [j] = query.GetDouble (query.Names [j]).ToString ();
					}
				}
			}
			query.Release ();
			
			initRoomsList.Add (rooms);
		}
		
		// Every query is released before the database is closed.
		db.Close ();
		
		// roomsInfo drops RoomNumber and RoomPosition: source slot 2 (RoomState) lands in column
		// 1, and slots 3 to 8 land in columns 2 to 7. A "start" row sets both playerPos and
		// playerRoomId; with several, the last wins, and with none both keep their prior values.
		for (int i =1; i<roomsInfo.GetLength(0); i++) {
			
			roomsInfo [i, 0] = i.ToString();
			roomsInfo [i, 1] = initRoomsList [i] [2];
			if (roomsInfo [i, 1] == "start") 
			{
				playerPos = i;
				playerRoomId = i;
			}
			roomsInfo [i, 2] = initRoomsList [i] [3];
			roomsInfo [i, 3] = initRoomsList [i] [4];
			roomsInfo [i, 4] = initRoomsList [i] [5];
			roomsInfo [i, 5] = initRoomsList [i] [6];
			roomsInfo [i, 6] = initRoomsList [i] [7];
			roomsInfo [i, 7] = initRoomsList [i] [8];
		}
		
		// Example: if room 8's state is "empty", roomPos[8] is 0; otherwise roomPos[8] is 8.
		for (int i =1; i<roomPos.Length; i++) {
			if (initRoomsList [i] [2] == "empty") {
				roomPos [i] = 0;
			} else {
				roomPos [i] = i;
			}
		}
		
		Debug.LogWarning ("MapInfo Load Done ");
	}

	/// <summary>
	/// Room callback, whose order matters: SetObjects needs stateInfo and itemInfo through
	/// SetObjectState, and RefleshMyRoom_All needs the objects and lightmap flags; the loading flag
	/// clears and the camera fades in only after that.
	/// </summary>
	void LoadRoomInfo (SQLiteDB db)
	{
		SetStateInfo (db);
		SetEventInfo (db);
		SetItemInfo (db);
		SetObjects (db);
		SetTrophyInfo (db);
		
		LoadRoomLight (db);
		
		// Each query above is released, and the refresh reads only the filled arrays, so the
		// database can close first.
		db.Close ();
		RefleshMyRoom_All ();
		
		isLoading = false;
		Debug.LogWarning ("RoomInfo Load Done ");
		FadeCameraManager.instance.DoFadeIn ();
	}

	void SetTrophyInfo (SQLiteDB db)
	{
		string queryString = "SELECT * FROM TrophyList WHERE id = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		// If several rows match, the last one wins; if none match, trophyInfo keeps its zeros.
		while (query.Step()) {
			trophyInfo [0] = query.GetInteger ("platinum");
			trophyInfo [1] = query.GetInteger ("gold");
			trophyInfo [2] = query.GetInteger ("silver");
			trophyInfo [3] = query.GetInteger ("bronze");
		}
		query.Release ();
	}

	void SetItemInfo (SQLiteDB db)
	{
		List<string[]> initList = new List<string[]> ();
		
		string queryString = "SELECT * FROM ItemList WHERE stage = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		while (query.Step()) {
			string[] tmplist = new string[query.Names.Length];
			for (int i = 0; i < query.Names.Length; i++) {
				int type = query.GetFieldType (query.Names [i]);
                if (type == (int)SQLiteQuery.FieldType.SQLITE_INTEGER)
                {
                    tmplist[i] = query.GetInteger(query.Names[i]).ToString();
                }
                else if (type == (int)SQLiteQuery.FieldType.SQLITE_TEXT)
                {
                    tmplist[i] = query.GetString(query.Names[i]);
                }
                else
                {
                    tmplist[i] = query.GetDouble(query.Names[i]).ToString();
                }
			}
			initList.Add (tmplist);
		}
		query.Release ();
		
		
		// Keeps database columns 0 and 4 as id and name; with no rows itemInfo is a 0-by-2 array,
		// so item lookups find nothing.
		itemInfo = new string[initList.Count, 2];
		for (int j = 0; j < itemInfo.GetLength(0); j++) {
			itemInfo [j, 0] = initList [j] [0];
			itemInfo [j, 1] = initList [j] [4];
		}
	}

	void SetItemInfo ()
	{
		itemInfo = new string[itemDBList.Count, 2];
		for (int i = 0; i < itemInfo.GetLength(0); i++) {
			itemInfo [i, 0] = itemDBList [i] [0];
			itemInfo [i, 1] = itemDBList [i] [4];
		}
		itemDBList.Clear ();
	}

	void SetStateInfo (SQLiteDB db)
	{
		List<string[]> initList = new List<string[]> ();
		
		string queryString = "SELECT * FROM StateList WHERE stage = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		while (query.Step()) {
			string[] tmplist = new string[query.Names.Length];
			for (int i = 0; i < query.Names.Length; i++) {
				int type = query.GetFieldType (query.Names [i]);
				if (type == (int)SQLiteQuery.FieldType.SQLITE_INTEGER) {
					tmplist [i] = query.GetInteger (query.Names [i]).ToString ();
				} else if (type == (int)SQLiteQuery.FieldType.SQLITE_TEXT) {
					tmplist [i] = query.GetString (query.Names [i]);
				} else {
					tmplist [i] = query.GetDouble (query.Names [i]).ToString ();
				}
			}
			initList.Add (tmplist);
		}
		query.Release ();
		
		// Keeps database column 0 and columns 3 to 6, in the layout described at stateInfo.
		stateInfo = new string[initList.Count, 5];
		for (int j = 0; j < stateInfo.GetLength(0); j++) {
			stateInfo [j, 0] = initList [j] [0];
			stateInfo [j, 1] = initList [j] [3];
			stateInfo [j, 2] = initList [j] [4];
			stateInfo [j, 3] = initList [j] [5];
			stateInfo [j, 4] = initList [j] [6];
		}
		initList.Clear ();
	}

	/// <summary>
	/// Finds the state row for the object's id and current state number, then rebuilds myEventList
	/// from every event owned by that state.
	/// </summary>
	public void SetMyEventList (SetObject setObject)
	{
		myEventList.Clear ();
		string stateId = "0";
		// There is no break, so if several rows match, the last row's id is used.
		for (int i = 0; i < stateInfo.GetLength(0); i++) {
			if (setObject.id == stateInfo [i, 1] && setObject.state_num == stateInfo [i, 2]) {
				stateId = stateInfo [i, 0];
			}
		}
		
		// "0" stands for no match here; the list then stays empty after the clear above.
		if (stateId == "0") {
			Debug.LogError ("Not found state id!!");
			return;
		}

		for (int k = 0; k < eventInfo.GetLength(0); k++) {
			if (stateId == eventInfo [k, 1]) {
				// Copies eventInfo columns 3 to 5 into slots 0 to 2; the list follows the database
				// row order.
				string[] temp = new string[3];
				for (int k2 = 0; k2 < temp.Length; k2++) {
					temp [k2] = eventInfo [k, k2 + 3];
				}
				myEventList.Add (temp);
			}
		}
	}

	/// <summary>
	/// Adds every event whose owning state is "0"; unlike SetMyEventList it does not clear the
	/// list, so entries are appended to what is already there.
	/// </summary>
	public void SetStartEvent ()
	{
		for (int k = 0; k < eventInfo.GetLength(0); k++) {
			if ("0" == eventInfo [k, 1]) {
				string[] temp = new string[3];
				for (int k2 = 0; k2 < temp.Length; k2++) {
					temp [k2] = eventInfo [k, k2 + 3];
				}
				myEventList.Add (temp);
			}
		}
	}

	void SetEventInfo (SQLiteDB db)
	{
		List<string[]> initList = new List<string[]> ();
		
		string queryString = "SELECT * FROM EventList WHERE stage = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		while (query.Step()) {
			string[] tmplist = new string[query.Names.Length];
			for (int i = 0; i < query.Names.Length; i++) {
				int type = query.GetFieldType (query.Names [i]);
				if (type == (int)SQLiteQuery.FieldType.SQLITE_INTEGER) {
					tmplist [i] = query.GetInteger (query.Names [i]).ToString ();
				} else if (type == (int)SQLiteQuery.FieldType.SQLITE_TEXT) {
					tmplist [i] = query.GetString (query.Names [i]);
				} else {
					tmplist [i] = query.GetDouble (query.Names [i]).ToString ();
				}
			}
			initList.Add (tmplist);
		}
		query.Release ();
		
		// Keeps database column 0 and columns 3 to 7 as eventInfo columns 0 to 5.
		eventInfo = new string[initList.Count, 6];
		for (int j = 0; j < eventInfo.GetLength(0); j++) {
			eventInfo [j, 0] = initList [j] [0];
			eventInfo [j, 1] = initList [j] [3];
			eventInfo [j, 2] = initList [j] [4];
			eventInfo [j, 3] = initList [j] [5];
			eventInfo [j, 4] = initList [j] [6];
			eventInfo [j, 5] = initList [j] [7];
		}
	}

	void SetMapInfo ()
	{
		for (int i =1; i<roomsInfo.GetLength(0); i++) {
			
			roomsInfo [i, 0] = i.ToString();
			roomsInfo [i, 1] = roomsDBList [i] [2];
			if (roomsInfo [i, 1] == "start") 
			{
				playerPos = i;
				playerRoomId = i;
			}
			roomsInfo [i, 2] = roomsDBList [i] [3];
			roomsInfo [i, 3] = roomsDBList [i] [4];
			roomsInfo [i, 4] = roomsDBList [i] [5];
			roomsInfo [i, 5] = roomsDBList [i] [6];
			roomsInfo [i, 6] = roomsDBList [i] [7];
			roomsInfo [i, 7] = roomsDBList [i] [8];
		}
		
		for (int i =1; i<roomPos.Length; i++) {
			if (roomsDBList [i] [2] == "empty") {
				roomPos [i] = 0;
			} else {
				roomPos [i] = i;
			}
		}
		
		roomsDBList.Clear ();
	}

	void LoadRoomLight (SQLiteDB db)
	{
		// Each returned room number flags that room in isRoomLightmaps, so numbers must lie in 0
		// to 36; rooms not returned keep their earlier value.
		string queryString = "SELECT room FROM Lightmap WHERE stage = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		List<int> tmpLight = new List<int> ();
		
		while (query.Step()) {
			tmpLight.Add (query.GetInteger ("room"));
		}
		query.Release ();
		foreach (int i in tmpLight) {
			isRoomLightmaps [i] = true;
		}
	}

	void SetObjects (SQLiteDB db)
	{
		List<string[]> initList = new List<string[]> ();
		// Null placeholder so that database row i lines up with allObjects[i] and the loops below
		// start at 1.
		initList.Add (null);
		
		string queryString = "SELECT * FROM ObjectList WHERE stage = " + playStatge;
		SQLiteQuery query = new SQLiteQuery (db, queryString);
		while (query.Step()) {
			string[] tmplist = new string[query.Names.Length];
			for (int i = 0; i < query.Names.Length; i++) {
				int type = query.GetFieldType (query.Names [i]);
				if (type == (int)SQLiteQuery.FieldType.SQLITE_INTEGER) {
					tmplist [i] = query.GetInteger (query.Names [i]).ToString ();
				} else if (type == (int)SQLiteQuery.FieldType.SQLITE_TEXT) {
					tmplist [i] = query.GetString (query.Names [i]);
				} else {
					tmplist [i] = query.GetDouble (query.Names [i]).ToString ();
				}
			}
			initList.Add (tmplist);
		}
		query.Release ();
		
		// Builds 37 empty containers named "0" to "36" under roomObjectParent.
		for (int i = 0; i < roomObjects.Length; i++) {
			roomObjects [i] = new GameObject ();
			roomObjects [i].name = i.ToString ();
			roomObjects [i].transform.parent = roomObjectParent;
		}
		
		allObjects = new GameObject[initList.Count];
		for (int i = 1; i < initList.Count; i++) {
			GameObject box;
			// Column 3 type "OBJECT" loads from Props, any other type from Items; column 4 is the
			// prefab name and also the instance name.
			if (initList [i] [3] == "OBJECT") {
				box = Resources.Load ("Prefabs/Props/" + initList [i] [4]) as GameObject;
			} else {
				box = Resources.Load ("Prefabs/Items/" + initList [i] [4]) as GameObject;
			}
			
			
			// Columns 5 to 7 give the position and columns 8 to 10 the Euler angles in degrees,
			// parsed as floats.
			Vector3 spawnPos = new Vector3 (float.Parse (initList [i] [5]), float.Parse (initList [i] [6]), float.Parse (initList [i] [7]));
			Quaternion spawnRot = Quaternion.Euler (new Vector3 (float.Parse (initList [i] [8]), float.Parse (initList [i] [9]), float.Parse (initList [i] [10])));
			GameObject go = Instantiate (box, spawnPos, spawnRot) as GameObject;
			
			go.name = initList [i] [4];
			// Column 2 is the room number that chooses the container; it must be 0 to 36.
			go.transform.parent = roomObjects [int.Parse (initList [i] [2])].transform;
			
			// Ensures a SetObject component exists before its fields are set.
			if (!go.GetComponent<SetObject> ())
				go.AddComponent<SetObject> ();
			
			SetObject setObject = go.GetComponent<SetObject> ();
			setObject.id = initList [i] [0];
			setObject.type = initList [i] [3];
			
			// Column 11: "0" spawns the object hidden and inactive, "1" marks it active; any other
			// value leaves isActive as the prefab had it.
			if (initList [i] [11] == "0") {
				go.GetComponent<SetObject> ().isActive = false;
				go.SetActive (false);
			} else if (initList [i] [11] == "1") {
				
				go.GetComponent<SetObject> ().isActive = true;
			}
			
			// Column 12 "0" turns off the collider on setObject.obj, checking MeshCollider first
			// and BoxCollider only when there is none.
			if (initList [i] [12] == "0") {
				if (setObject.obj.GetComponent<MeshCollider> ()) {
					setObject.obj.GetComponent<MeshCollider> ().enabled = false;
				} else if (setObject.obj.GetComponent<BoxCollider> ()) {
					setObject.obj.GetComponent<BoxCollider> ().enabled = false;
				}
			}
			// Columns 13 and 14 set touch and camera-hide, and only when they are "1".
			if (initList [i] [13] == "1") {
				setObject.isTouch = true;
			}
			if (initList [i] [14] == "1") {
				setObject.isCameraHide = true;
			}
			
			// Runs after isTouch is set, and clears it again when the object has no state-1 row.
			SetObjectState (setObject);
			
			allObjects [i] = go;
		}
		
		// All containers are hidden here; RefleshMyRoom_All shows only the player's room.
		for (int i = 0; i < roomObjects.Length; i++) {
			
			roomObjects [i].SetActive (false);
		}
		
		// objectInfo skips the placeholder, so its row j is database row j + 1.
		objectInfo = new string[initList.Count - 1, 4];
		for (int j = 0; j < objectInfo.GetLength(0); j++) {
			objectInfo [j, 0] = initList [j + 1] [0];
			objectInfo [j, 1] = initList [j + 1] [2];
			objectInfo [j, 2] = initList [j + 1] [3];
			objectInfo [j, 3] = initList [j + 1] [4];
		}
	}

	/// <summary>
	/// Gives an object its starting state: the first stateInfo row with its id and state number "1"
	/// sets state_num, state_option and useItemName.
	/// </summary>
	void SetObjectState (SetObject setObject)
	{
		for (int i = 0; i < stateInfo.GetLength(0); i++) {
			if (setObject.id == stateInfo [i, 1] && stateInfo [i, 2] == "1") {
				setObject.state_num = stateInfo [i, 2];
				setObject.state_option = stateInfo [i, 3];
				// A non-"0" item id is replaced by that item's name from itemInfo, with the last
				// match winning; if no item matches, useItemName is left as it was.
				if (stateInfo [i, 4] != "0") {
					for (int k = 0; k < itemInfo.GetLength(0); k++) {
						if (itemInfo [k, 0] == stateInfo [i, 4]) {
							setObject.useItemName = itemInfo [k, 1];
						}
					}
				} else {
					setObject.useItemName = stateInfo [i, 4];
				}
				return;
			}
		}
		// Without a state-1 row every field becomes "none" and the object cannot be touched.
		setObject.state_num = "none";
		setObject.state_option = "none";
		setObject.useItemName = "none";
		setObject.isTouch = false;
	}

	/// <summary>
	/// Marks one door of the current room "open" in roomsInfo, then rebuilds all four doors and the
	/// towers.
	/// </summary>
	public void RefleshMyRoom_DoorOpened (string doorTag)
	{
		Debug.Log ("reflesh my room door");
		int stateCol = 0;
		// Maps the tag to its roomsInfo column (2 north, 3 south, 4 east, 5 west); any other tag
		// leaves stateCol at 0, so column 0 is written instead.
		switch (doorTag) {
		case "DoorNorth":
			stateCol = 2;
			break;
		case "DoorSouth":
			stateCol = 3;
			break;
		case "DoorEast":
			stateCol = 4;
			break;
		case "DoorWest":
			stateCol = 5;
			break;
		}
		roomsInfo [playerRoomId, stateCol] = "open";
		
		// Doors are reset to default before the states are applied; the towers are hidden here and
		// shown again below.
		DefalutDoors ();
		ReLoadNextRoomDoor ();
		SetRoomDoors (playerRoomId);
		if (roomsInfo [playerRoomId, 1] == "warp") {
			warpTower.SetActive (true);
		} else if (roomsInfo [playerRoomId, 1] == "control") {
			controlTower.SetActive (true);
		}
	}


	/// <summary>
	/// Lighter refresh: shows the tower for a warp or control room and reapplies door states
	/// without first resetting the doors or hiding the towers.
	/// </summary>
	public void RefleshMyRoom_Door ()
	{
		if (roomsInfo [playerRoomId, 1] == "warp") {
			warpTower.SetActive (true);
		} else if (roomsInfo [playerRoomId, 1] == "control") {
			controlTower.SetActive (true);
		}
		
		ReLoadNextRoomDoor ();
		SetRoomDoors (playerRoomId);
	}

	/// <summary>
	/// Full redraw of the current room: doors, towers, wall texture, active object container and
	/// lightmaps.
	/// </summary>
	public void RefleshMyRoom_All ()
	{
		Debug.Log ("RoomId: " + roomsInfo [playerRoomId, 0] + " RoomType: " + roomsInfo [playerRoomId, 1] + " PlayerPos: " + playerRoomId + "\nDoorN: " + roomsInfo [playerRoomId, 2] + " DoorS: " + roomsInfo [playerRoomId, 3] + " DoorE: " + roomsInfo [playerRoomId, 4] + " DoorW: " + roomsInfo [playerRoomId, 5] + " Key: " + roomsInfo [playerRoomId, 6]);
		
		DefalutDoors ();

		// The texture name comes from column 7 of the room row that roomPos maps playerPos to.
		cubeRoom.renderer.material.mainTexture = Resources.Load ("Objects/Room/Textures/" + roomsInfo [roomPos [playerPos], 7])as Texture;
		
		ReLoadNextRoomDoor ();
		if (roomsInfo [playerRoomId, 1] == "warp") {
			warpTower.SetActive (true);
		} else if (roomsInfo [playerRoomId, 1] == "control") {
			controlTower.SetActive (true);
		}
		
		SetRoomDoors (playerRoomId);
		// The old room is hidden before the current one is shown, so when both ids are equal the
		// room ends up visible.
		roomObjects [playerOldRoomId].SetActive (false);
		roomObjects [playerRoomId].SetActive (true);
		
		// A flagged room loads its own lightmap and probes from a stage and room path; otherwise
		// chapter 1, 2 or 3 picks a shared set, and any other chapter keeps the previous texture
		// in lightmapdata[0] and the previous probes.
		if (isRoomLightmaps [playerRoomId]) {
			
			lightmapdata [0].lightmapFar = (Texture2D)Resources.Load ("LightMaps/Stage" + playStatge + "/Room" + playerRoomId + "/LightmapFar-0", typeof(Texture2D));
			LightmapSettings.lightProbes = (LightProbes)Resources.Load ("LightMaps/Stage" + playStatge + "/Room" + playerRoomId + "/LightProbes", typeof(LightProbes));
			
		} else {
			if (GameManager.Instance.myChapter == 1) {
				lightmapdata [0].lightmapFar = (Texture2D)Resources.Load ("LightMaps/Common1/LightmapFar-0", typeof(Texture2D));
				LightmapSettings.lightProbes = (LightProbes)Resources.Load ("LightMaps/Common1/LightProbes", typeof(LightProbes));
			} else if (GameManager.Instance.myChapter == 2) {
				lightmapdata [0].lightmapFar = (Texture2D)Resources.Load ("LightMaps/Common2/LightmapFar-0", typeof(Texture2D));
				LightmapSettings.lightProbes = (LightProbes)Resources.Load ("LightMaps/Common2/LightProbes", typeof(LightProbes));
			} else if (GameManager.Instance.myChapter == 3) {
				lightmapdata [0].lightmapFar = (Texture2D)Resources.Load ("LightMaps/Common3/LightmapFar-0", typeof(Texture2D));
				LightmapSettings.lightProbes = (LightProbes)Resources.Load ("LightMaps/Common3/LightProbes", typeof(LightProbes));
			}
			
		}
		// Lightmaps are assigned only after the far texture has been chosen.
		LightmapSettings.lightmaps = lightmapdata;
		
		ObjectSetCollider.Instance.AppearCameraHideObjectsForMove ();
	}

	/// <summary>
	/// Returns all four doors to their default and hides both towers, so a following refresh starts
	/// from a blank room.
	/// </summary>
	void DefalutDoors ()
	{
		doorN_Crtl.DefalutDoor ();
		doorS_Crtl.DefalutDoor ();
		doorE_Crtl.DefalutDoor ();
		doorW_Crtl.DefalutDoor ();
		warpTower.SetActive (false);
		controlTower.SetActive (false);
	}

	/// <summary>
	/// CheckNorthDoor must run first: it clears every door's isClearDoor flag, and the other checks
	/// only set their own flag to true.
	/// </summary>
	void ReLoadNextRoomDoor ()
	{
		CheckNorthDoor ();
		CheckSouthDoor ();
		CheckEastDoor ();
		CheckWestDoor ();
	}

	/// <summary>
	/// Needs the isNext flags from ReLoadNextRoomDoor to be current.
	/// </summary>
	void SetRoomDoors (int myPos)
	{
		SetNorthDoor (myPos);
		SetSouthDoor (myPos);
		SetEastDoor (myPos);
		SetWestDoor (myPos);
	}

	void CheckNorthDoor ()
	{
		doorN_Crtl.isClearDoor = false;
		doorS_Crtl.isClearDoor = false;
		doorE_Crtl.isClearDoor = false;
		doorW_Crtl.isClearDoor = false;
		
		// Cells 1 to 6 form the top row and have no north neighbour.
		if (playerPos <= 6) {
			isNextSouthDoor = false;
			return;
		}
		// Example: playerPos 14 looks at cell 8; if room 8's south door (column 3) is "open",
		// isNextSouthDoor is set, and if room 8's state is "clear" the north door is marked a
		// clear door.
		int nextRoom = roomPos [playerPos - 6];
		if (roomsInfo [nextRoom, 3] == "open") {
			isNextSouthDoor = true;
			if (roomsInfo [nextRoom, 1] == "clear") {
				doorN_Crtl.isClearDoor = true;
				
			}
		} else {
			isNextSouthDoor = false;
		}
	}

	void CheckSouthDoor ()
	{
		// Cells 31 to 36 form the bottom row; otherwise the cell six higher is checked through its
		// north door, column 2.
		if (playerPos >= 31) {
			isNextNorthDoor = false;
			return;
		}
		int nextRoom = roomPos [playerPos + 6];
		if (roomsInfo [nextRoom, 2] == "open") {
			isNextNorthDoor = true;
			if (roomsInfo [nextRoom, 1] == "clear") {
				doorS_Crtl.isClearDoor = true;
				
			}
		} else {
			isNextNorthDoor = false;
		}
	}

	void CheckEastDoor ()
	{
		// Cells 6, 12, up to 36 end a row and have no east neighbour; otherwise the next cell is
		// checked through its west door, column 5.
		if (playerPos % 6 == 0) {
			isNextWestDoor = false;
			return;
		}
		int nextRoom = roomPos [playerPos + 1];
		if (roomsInfo [nextRoom, 5] == "open") {
			isNextWestDoor = true;
			if (roomsInfo [nextRoom, 1] == "clear") {
				doorE_Crtl.isClearDoor = true;
				
			}
		} else {
			isNextWestDoor = false;
		}
	}

	void CheckWestDoor ()
	{
		// Cells 1, 7, up to 31 start a row and have no west neighbour; otherwise the previous cell
		// is checked through its east door, column 4.
		if (playerPos % 6 == 1) {
			isNextEastDoor = false;
			return;
		}
		int nextRoom = roomPos [playerPos - 1];
		if (roomsInfo [nextRoom, 4] == "open") {
			isNextEastDoor = true;
			if (roomsInfo [nextRoom, 1] == "clear") {
				doorW_Crtl.isClearDoor = true;
				
			}
		} else {
			isNextEastDoor = false;
		}
	}

	/// <summary>
	/// Turns the current room's north door entry into a door state and applies it.
	/// </summary>
	void SetNorthDoor (int myPos)
	{
		// "empty" returns before SetMyDoor, so the door keeps whatever state it already had.
		if (roomsInfo [myPos, 2] == "empty") {
			return;
		}
		// An open door becomes Open only when the neighbour's facing door is open too; otherwise
		// it is OpenDontMove.
		if (roomsInfo [myPos, 2] == "open") {
			if (isNextSouthDoor) {
				doorN_Crtl.doorState = DoorCtrl.DOORSTATE.Open;
				
			} else {
				doorN_Crtl.doorState = DoorCtrl.DOORSTATE.OpenDontMove;
			}
		}
		else if (roomsInfo [myPos, 2] == "lockRed") {
			doorN_Crtl.doorState = DoorCtrl.DOORSTATE.LockRed;
		}
		else if (roomsInfo [myPos, 2] == "lockBlue") {
			doorN_Crtl.doorState = DoorCtrl.DOORSTATE.LockBlue;
		}
		else if (roomsInfo [myPos, 2] == "lockGreen") {
			doorN_Crtl.doorState = DoorCtrl.DOORSTATE.LockGreen;
		}
		else if (roomsInfo [myPos, 2] == "lockYellow") {
			doorN_Crtl.doorState = DoorCtrl.DOORSTATE.LockYellow;
		}
		else if (roomsInfo [myPos, 2] == "lockPurple") {
			doorN_Crtl.doorState = DoorCtrl.DOORSTATE.LockPurple;
		}
		
		// A value not listed above leaves doorState unchanged, but SetMyDoor still runs.
		doorN_Crtl.SetMyDoor ();
	}

	/// <summary>
	/// Same rules as SetNorthDoor, on column 3 and using isNextNorthDoor.
	/// </summary>
	void SetSouthDoor (int myPos)
	{
		if (roomsInfo [myPos, 3] == "empty") {
			return;
		}
		if (roomsInfo [myPos, 3] == "open") {
			if (isNextNorthDoor) {
				doorS_Crtl.doorState = DoorCtrl.DOORSTATE.Open;
				
			} else {
				doorS_Crtl.doorState = DoorCtrl.DOORSTATE.OpenDontMove;
			}
		}
		else if (roomsInfo [myPos, 3] == "lockRed") {
			doorS_Crtl.doorState = DoorCtrl.DOORSTATE.LockRed;
		}
		else if (roomsInfo [myPos, 3] == "lockBlue") {
			doorS_Crtl.doorState = DoorCtrl.DOORSTATE.LockBlue;
		}
		else if (roomsInfo [myPos, 3] == "lockGreen") {
			doorS_Crtl.doorState = DoorCtrl.DOORSTATE.LockGreen;
		}
		else if (roomsInfo [myPos, 3] == "lockYellow") {
			doorS_Crtl.doorState = DoorCtrl.DOORSTATE.LockYellow;
		}
		else if (roomsInfo [myPos, 3] == "lockPurple") {
			doorS_Crtl.doorState = DoorCtrl.DOORSTATE.LockPurple;
		}
		
		doorS_Crtl.SetMyDoor ();
	}

	/// <summary>
	/// Same rules as SetNorthDoor, on column 4 and using isNextWestDoor.
	/// </summary>
	void SetEastDoor (int myPos)
	{
		if (roomsInfo [myPos, 4] == "empty") {
			return;
		}
		if (roomsInfo [myPos, 4] == "open") {
			if (isNextWestDoor) {
				doorE_Crtl.doorState = DoorCtrl.DOORSTATE.Open;
				
			} else {
				doorE_Crtl.doorState = DoorCtrl.DOORSTATE.OpenDontMove;
			}
		}
		else if (roomsInfo [myPos, 4] == "lockRed") {
			doorE_Crtl.doorState = DoorCtrl.DOORSTATE.LockRed;
		}
		else if (roomsInfo [myPos, 4] == "lockBlue") {
			doorE_Crtl.doorState = DoorCtrl.DOORSTATE.LockBlue;
		}
		else if (roomsInfo [myPos, 4] == "lockGreen") {
			doorE_Crtl.doorState = DoorCtrl.DOORSTATE.LockGreen;
		}
		else if (roomsInfo [myPos, 4] == "lockYellow") {
			doorE_Crtl.doorState = DoorCtrl.DOORSTATE.LockYellow;
		}
		else if (roomsInfo [myPos, 4] == "lockPurple") {
			doorE_Crtl.doorState = DoorCtrl.DOORSTATE.LockPurple;
		}
		
		doorE_Crtl.SetMyDoor ();
	}

	/// <summary>
	/// Same rules as SetNorthDoor, on column 5 and using isNextEastDoor.
	/// </summary>
	void SetWestDoor (int myPos)
	{
		if (roomsInfo [myPos, 5] == "empty") {
			return;
		}
		if (roomsInfo [myPos, 5] == "open") {
			if (isNextEastDoor) {
				doorW_Crtl.doorState = DoorCtrl.DOORSTATE.Open;
				
			} else {
				doorW_Crtl.doorState = DoorCtrl.DOORSTATE.OpenDontMove;
			}
		}
		else if (roomsInfo [myPos, 5] == "lockRed") {
			doorW_Crtl.doorState = DoorCtrl.DOORSTATE.LockRed;
		}
		else if (roomsInfo [myPos, 5] == "lockBlue") {
			doorW_Crtl.doorState = DoorCtrl.DOORSTATE.LockBlue;
		}
		else if (roomsInfo [myPos, 5] == "lockGreen") {
			doorW_Crtl.doorState = DoorCtrl.DOORSTATE.LockGreen;
		}
		else if (roomsInfo [myPos, 5] == "lockYellow") {
			doorW_Crtl.doorState = DoorCtrl.DOORSTATE.LockYellow;
		}
		else if (roomsInfo [myPos, 5] == "lockPurple") {
			doorW_Crtl.doorState = DoorCtrl.DOORSTATE.LockPurple;
		}
		
		doorW_Crtl.SetMyDoor ();
	}
}
