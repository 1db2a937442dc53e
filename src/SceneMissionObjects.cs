/*
 * Holds a scene's mission objects, kept inactive, and turns them on by index when a mission asks.
 * The editor command SortGameObjects builds the list from this object's children.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class SceneMissionObjects : MonoBehaviour {
	public static string Name = "SceneMissionObjects";
	public List<GameObject> missionObjects = new List<GameObject>();
	private Dictionary<int, GameObject> dic = new Dictionary<int, GameObject>();

	// dic is not saved with the scene: a played copy rebuilds it from missionObjects.
	void Awake() {
		for(int i=0; i<missionObjects.Count; i++) {
			dic[i] = missionObjects[i];
		}
	}

	/// <summary>
	/// Takes indices joined by underscores. For example, "0_3" turns on missionObjects[0] and [3].
	/// An empty string does nothing, and an unknown index only logs an error.
	/// </summary>
	public void SetMissionObjectVisiable(string str) {
		if(str.Length == 0) {
			return;
		}
			string[] ids = str.Split('_');
			for(int j=0; j<ids.Length; j++) {
				if(dic.ContainsKey(int.Parse(ids[j]))){
					dic[int.Parse(ids[j])].SetActive(true);
				}else{
					Debug.LogError("场景不包含物体"+ids[j]);
				}
			}
	}

	[ContextMenu("整理")]
	public void SortGameObjects() {
		missionObjects.Clear();
		dic.Clear();
		gameObject.name = Name;
		for(int i=0; i<this.transform.childCount; i++) {
			Transform child = this.transform.GetChild(i);
			child.gameObject.name = string.Format("missionObj_{0}",i);
			if(child.gameObject.activeSelf) {
				child.gameObject.SetActive(false);
			}
			missionObjects.Add(child.gameObject);
			dic.Add(i, child.gameObject);
		}
		
	}

	
}
