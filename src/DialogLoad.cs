using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The first line is a header. The first character of each line is a one-digit scene number, and
/// lines starting with ',' inherit the previous one. Empty lines are skipped.
/// </summary>
public class DialogLoad  {

	public List<string[]> sceneList = new List<string[]>();
	public List<string[]> dialogList = new List<string[]>();

	public void LoadDialogData()
	{
		TextAsset data = (TextAsset) Resources.Load("DB/DialogData");
		
		string[] datas = data.text.Split (new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);

		string myIndex = string.Empty;
		for (int i = 1; i < datas.Length ; i++)
		{
			if(datas[i].Substring(0,1) != ",")
			{
				myIndex = datas[i].Substring(0,1);
			}
			else if(datas[i].Substring(0,1) == ",")
			{
				datas[i] = datas[i].Insert(0,myIndex);
			}
		}

		// The scene count is the last index seen, so scenes must run 1..N in order.
		int sceneNum = int.Parse (myIndex);
		int[] sceneConnt = new int[sceneNum];

		int fix_k = 1; 
		// The first pass counts rows per scene to size the arrays, and the second pass fills them.
		for (int j =0 ; j < sceneConnt.Length ; j++)
		{
			for(int k = 1 ; k < datas.Length ; k++)
			{
				if(fix_k == int.Parse(datas[k].Substring(0,1)))
				{
					sceneConnt[j]++;
				}
			}
			fix_k++;
		}


		//data split and add in sceneList
		sceneList.Clear ();

		for (int k = 0 ; k < sceneConnt.Length ; k++)
		{
			sceneList.Add(new string[sceneConnt[k]]);
		}

		fix_k = 1; 
		int newlinenum = 0;

		for (int i_parent = 0 ; i_parent < sceneList.Count; i_parent++)
		{
			newlinenum =0;
			for (int i_child = 1 ; i_child < datas.Length ; i_child++)
			{
				if(fix_k == int.Parse(datas[i_child].Substring(0,1)))
				{
					sceneList[i_parent][newlinenum] = datas[i_child];
					newlinenum++;
				}
			}
			fix_k++;
		}
	}

	/// <summary>
	/// sceneNum is 1-based. Fields are split on every ',', so a field cannot contain a comma.
	/// </summary>
	public void GetSceneDialogList(int sceneNum)
	{
		sceneNum = sceneNum -1;
		dialogList.Clear ();

		for(int i = 0 ; i < sceneList[sceneNum].Length ; i++)
		{
			dialogList.Add(sceneList[sceneNum][i].Split(','));
		}
	}
}
