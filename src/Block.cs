/*
 * A maze cell component that keeps a base color, can be flagged as a lift or as the finish, and
 * can light up one of its marker objects. Both flags drive the same BoxCollider's isTrigger, so
 * whichever was set last decides whether the cell is solid. When the finish flag is on, anything
 * entering the trigger ends the maze through the game manager.
 */
using System.Linq;
using UnityEngine;

public class Block : MonoBehaviour {
	[HideInInspector]
	public Color baseColor;
	[HideInInspector]
	public Color currentColor;
	public Vector3 normolizedPosition;
	public GameObject[] markers;
	bool _isLift;
	bool _isFinish;
	[HideInInspector]
	public bool hasMarker;
	
	public void SetBaseColor(Color color) {
		baseColor = color;
		currentColor = color;
	}

	public bool isLift {
		set {
			_isLift = value;
			GetCollider().isTrigger = _isLift;
		}
		get {
			return _isLift;
		}
	}

	public bool isFinish {
		set {
			_isFinish = value;
			GetCollider().isTrigger = _isFinish;
		}
		get {
			return _isFinish;
		}
	}

	public void RevertBaseColor() {
		Renderer rend = this.gameObject.GetComponent<Renderer>();
		rend.material.color = baseColor;
	}

	/// <summary>
	/// Picks the marker nearest to center; markers must be non-empty or indexing the sorted array
	/// throws. Returns false, changing nothing, on a lift cell or when that nearest marker is
	/// already active.
	/// </summary>
	public bool SetMarker(Color color, Vector3 center) {
		if(_isLift) {
			return false;
		}
		GameObject[] markersByDistance = markers.OrderBy(x => Vector3.Distance(x.transform.position, center)).ToArray();
		GameObject markerToSet = markersByDistance[0];
		Renderer markerRenderer = markerToSet.GetComponent<Renderer>();
		if(markerToSet.activeSelf) {
			return false;
		}
		markerToSet.SetActive(true);
		markerRenderer.material.color = color;
		markerRenderer.material.SetColor("_colorgrid", color);
		markerRenderer.material.SetFloat("_gridpower", 4);		
		hasMarker = true;
		return true;
	}

	BoxCollider GetCollider() {
		return this.gameObject.GetComponent<BoxCollider>();
	}

	void OnTriggerEnter(Collider other) {
		if(isFinish) {
			GameManager.Instance.mazeManager.FinishMaze();
		}
	}
}
