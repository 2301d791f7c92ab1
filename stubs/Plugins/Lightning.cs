// Stand-in for the Lightning asset's bolt renderer (its settings, end points and lifetime), written for this project's scripts.
using UnityEngine;

public class Lightning : MonoBehaviour {
	public float MaxTimeLifeLightning;
	public float DeltaTimeNextSubLightning;
	public float MaxTimeLifeSubLightning;
	public bool HasLoop;
	public int QuantityIterations;
	public float OffsetLine;
	public float OffsetPlusDistanseLine;
	public float AngleAdditionalLightning;
	public float LengthScaleAdditionalLightning;
	public float ProbabilityAdditionalLightning;
	public float WidthLightning;
	public float WidthLightningGlow;
	public Color ColorLightning;
	public int OrderLayer;
	public Vector3 StartPos;
	public Vector3 EndPos;

	public void SetStartPos(Vector3 pos) {
		StartPos = pos;
	}

	public void SetEndPos(Vector3 pos) {
		EndPos = pos;
	}

	// The bolt stands between the two points and its object goes after MaxTimeLifeLightning seconds.
	public void Create(Vector3 start, Vector3 end) {
		StartPos = start;
		EndPos = end;
		Destroy(gameObject, MaxTimeLifeLightning);
	}
}
