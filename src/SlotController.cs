/*
 * Base for a group of character slots keyed by an int position. Each position maps to a 2D display
 * object, a 3D NavMesh agent object and the CActionController on the 2D object. Start creates the
 * three dictionaries and loads the Agent prefab, so they are null until Start has run.
 * connectToAgent links a character to its agent, and destroyChildOneGameObject removes one
 * position from all three maps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SlotController : MonoBehaviour {
	// 슬롯 그룹에 초기화될 객체 리스트
	public GameObject[] spawn2DPoint;
	public GameObject[] spawn3DPoint;
	
	// 슬롯에 초기화된 각개 객체 리스트
	protected Dictionary<int, CActionController> aCList;
	// 슬롯에 초기화된 객체들
	protected Dictionary<int, GameObject> pos2DObjs;
	protected Dictionary<int, GameObject> pos3DObjs;

	/// <summary>
	/// Loaded from the Resources path "Prefabs/Agent" in Start.
	/// </summary>
	protected Object obj3D;

	// Use this for initialization
	private void Start()
	{
		this.aCList = new Dictionary<int, CActionController>();

		this.pos2DObjs = new Dictionary<int, GameObject>();
		this.pos3DObjs = new Dictionary<int, GameObject>();

		this.obj3D = Resources.Load( "Prefabs/Agent" );
	}

	// 3D, 2D객체와 CActionController 연결
	protected void connectToAgent(GameObject cObj, GameObject c3DAgentObj) {
		cObj.GetComponent<CActionController>().agentObj = c3DAgentObj;
		// The CActionController receives the 3D object's NavMeshAgent so it can drive movement
		// through it.
		cObj.GetComponent<CActionController>().agent = c3DAgentObj.GetComponent<NavMeshAgent>();
	}

	public void destroyChildOneGameObject (int pos) {
		// The indexers throw KeyNotFoundException if pos is missing from either object map.
		Destroy (this.pos2DObjs[pos]);
		Destroy (this.pos3DObjs[pos]);
		this.pos2DObjs.Remove (pos);
		this.pos3DObjs.Remove (pos);
		this.aCList.Remove (pos);
	}

	protected void destroyChildGameObject()
	{
		foreach (KeyValuePair<int, GameObject> item in this.pos2DObjs)
		{
			Destroy(item.Value);
		}
		foreach (KeyValuePair<int, GameObject> item in this.pos3DObjs)
		{
			Destroy(item.Value);
		}
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so a caller's changes affect this
	/// controller.
	/// </summary>
	public Dictionary<int, GameObject> Pos2DObjs {
		get { return this.pos2DObjs; }
	}
	
	public Dictionary<int, CActionController> ACList {
		get { return this.aCList; }
	}
	
	// 화면상에 살아 있는 
	public CActionController[] getLiveACArray() {
		List<CActionController> liveACArray = new List<CActionController>();

		foreach( KeyValuePair<int, CActionController> oneAC in this.aCList)
		{
			// Dead characters are skipped; a new array is built on each call, empty if every
			// character is dead.
			if( oneAC.Value.cStatus != ActionController.Status.Dead ) {
				liveACArray.Add(oneAC.Value);
			}
		}

		return liveACArray.ToArray();
	}

	public void printForDebug() {
		Debug.Log ("aCList : " + aCList.Count);
		Debug.Log ("posObjs : " + pos2DObjs.Count);
		foreach (KeyValuePair<int, CActionController> item in this.aCList) {
		}
	}

}
