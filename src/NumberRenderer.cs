using UnityEngine;
using System.Collections.Generic;

public class NumberRenderer : MonoBehaviour {
	public List<SpriteNumber> numbers; //sprite number array
	public GameObject genaricNumber;
	/// <summary>
	/// Shows one digit holder per decimal digit of aNum, left to right. For example, 507 gives
	/// three holders showing 5, 0 and 7.
	/// </summary>
	public void RenderNumber(int aNum){
		//this is a basic not optimized number submission system do not use
		//in production environments you have to cache them.
		
		if(aNum < 0){
			Debug.LogError("Can not submit negative numbers! yet!");
			// Pauses the editor so the bad call is noticed.
			Debug.Break();
			return;
		}
		//String split as chars
		int length = aNum.ToString().Length;
		char[] cArr = aNum.ToString().ToCharArray();
		
		//Create number holders
		if (numbers.Count == 0)
        {
            //생성해주어야하는경우
            GameObject go = (GameObject)Instantiate(genaricNumber, transform.position, Quaternion.identity);
            go.transform.parent = this.gameObject.transform;
            go.transform.eulerAngles = new Vector3(90, 0, 0);
			numbers.Add(go.GetComponent<SpriteNumber>());
            
        }
		for (int i = 0; i < length; i++) {
			if (length > numbers.Count) {
				// Each new holder is placed right of the last one, offset by that holder's sprite
				// width. At least one holder must already exist.
				GameObject go = (GameObject)Instantiate(genaricNumber, numbers[numbers.Count - 1].gameObject.transform.position + new Vector3(numbers[numbers.Count - 1].render.bounds.size.x, 0, 0), Quaternion.identity);
				go.transform.parent = this.gameObject.transform;
				go.transform.eulerAngles = new Vector3(90, 0, 0);
				numbers.Add(go.GetComponent<SpriteNumber>());
            }
            
		}
		
		//Remove unnecessary number holders
		if (length < numbers.Count)
		{
			int step = 0;
			for (int i = length; i < numbers.Count; i++) {
				// DestroyImmediate removes the objects now rather than at frame end.
				DestroyImmediate(numbers[i].gameObject);
				step++;
			}
			
			numbers.RemoveRange(length, step);
		}
		
		
		//set numbers
		for (int i = 0; i < numbers.Count; i++) {
            // After the add and remove steps, numbers.Count equals length, so every index has a
            // character.
            numbers[i].SetNumber(int.Parse(cArr[i].ToString()));
		}
	}
}
