using UnityEngine;
using System.Collections;
using System.IO;

using sqlitekit;

public class sqlitekitDBLoad : MonoBehaviour {

	// StreamingAssets/<dbName>.db 를 열고, 한 프레임 뒤 callback 에 넘긴다.
	public IEnumerator LoadDatabase(string dbName, PlayData.CallbackLoadDatabase callback)
	{
		SQLiteDB db = new SQLiteDB();
		db.Open(Path.Combine(Application.streamingAssetsPath, dbName + ".db"));

		yield return null;

		callback(db);
	}
}
