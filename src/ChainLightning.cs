/*
 * Draws a chain of lightning bolts that hops from TrStart through a list of targets in order. For
 * each target, the coroutine spawns the prefab and copies this component's settings and color onto
 * its Lightning through SetDefault. It then stretches the bolt from the previous hop to the target
 * and hits that target with shrinking damage. newObjLightning and newLightning hold the most
 * recently spawned bolt, and SetDefault and SetColor act on that one.
 */
using UnityEngine;

public class ChainLightning : MonoBehaviour
{
	public enum SelectColor
	{
		/// <summary>
		/// Values start at 1, so an unset field (0) falls to SetColor's blue default.
		/// </summary>
		Red = 1,
		Green,
		Spark,
		White,
		Black,
		YellowSlime
	}

	public GameObject target;

	private GameObject newObjLightning;

	private Lightning newLightning;

	public GameObject PrefabLightning;

	public Transform ParentTransform;

	[Space(20f)]
	public Transform TrStart;

	public SelectColor initialColor;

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

	private GameObject attackFrom;

	private void Start()
	{
		CreateLightning();
	}

	/// <summary>
	/// Call only after newLightning has been set to a freshly spawned bolt, since it overwrites
	/// that bolt's settings with this component's inspector values.
	/// </summary>
	private void SetDefault()
	{
		if (newObjLightning)
		{
			SetColor((int)initialColor);
		}
		newLightning.MaxTimeLifeLightning = MaxTimeLifeLightning;
		newLightning.DeltaTimeNextSubLightning = DeltaTimeNextSubLightning;
		newLightning.MaxTimeLifeSubLightning = MaxTimeLifeSubLightning;
		newLightning.HasLoop = HasLoop;
		newLightning.QuantityIterations = QuantityIterations;
		newLightning.OffsetLine = OffsetLine;
		newLightning.OffsetPlusDistanseLine = OffsetPlusDistanseLine;
		newLightning.AngleAdditionalLightning = AngleAdditionalLightning;
		newLightning.LengthScaleAdditionalLightning = LengthScaleAdditionalLightning;
		newLightning.ProbabilityAdditionalLightning = ProbabilityAdditionalLightning;
		newLightning.WidthLightning = WidthLightning;
		newLightning.WidthLightningGlow = WidthLightningGlow;
	}

	private void CreateLightning()
	{
	}

	public void CreateLightning(GameObject attackFrom, ActionController[] toTargetList)
	{
		// A chain is refused while a bolt from an earlier chain still exists, and a null or empty
		// target list does nothing.
		if (!newObjLightning && toTargetList != null && 0 < toTargetList.Length)
		{
			this.attackFrom = attackFrom;
			StartCoroutine("CreateLightningCoroutine", toTargetList);
		}
	}

	private System.Collections.IEnumerator CreateLightningCoroutine(ActionController[] toTargetList)
	{
		GameObject fromObj = null;
		int count = 1;
		foreach (ActionController toObj in toTargetList)
		{
			if (fromObj == null)
			{
				fromObj = TrStart.gameObject;
			}
			newObjLightning = Object.Instantiate(PrefabLightning);
			newLightning = newObjLightning.GetComponent<Lightning>();
			SetDefault();
			newLightning.OrderLayer = CalculateUtils.getMaxOrderInlayer(fromObj);
			Debug.Log("체인라이트닝을 시전한다. fromObj : " + fromObj.name + " toObj : " + toObj.gameObject.name);
			newLightning.SetStartPos(fromObj.transform.position);
			newLightning.SetEndPos(toObj.gameObject.transform.position);
			newLightning.Create(fromObj.transform.position, toObj.gameObject.transform.position);
			// Integer division deals 100, 50, 33 and 25 damage to the first four targets.
			toObj.Hit(attackFrom, 100 / count);
			count++;
			// After 0.24 seconds the next bolt starts from this target instead of TrStart.
			yield return new WaitForSeconds(0.24f);
			fromObj = toObj.gameObject;
		}
	}

	public void SetColor(int c)
	{
		Color color = Color.black;
		switch ((SelectColor)c)
		{
		case SelectColor.Red:
			color = Color.red;
			break;
		case SelectColor.Green:
			color = Color.green;
			break;
		case SelectColor.Spark:
			color = new Color(0f, 0.8f, 1f);
			break;
		case SelectColor.White:
			color = Color.white;
			break;
		case SelectColor.Black:
			color = Color.black;
			break;
		case SelectColor.YellowSlime:
			color = new Color(0.9f, 0.8f, 0.2f);
			break;
		// Any value outside 1 to 6, such as 0, gives blue.
		default:
			color = Color.blue;
			break;
		}
		// With no spawned bolt, the chosen color is discarded.
		if (newObjLightning)
		{
			newLightning.ColorLightning = color;
		}
	}
}
