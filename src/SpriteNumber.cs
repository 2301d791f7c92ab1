/*
 * Displays one digit sprite: Awake shows numbers[0], and SetNumber(n) shows numbers[n], so n must
 * index the array.
 */
using UnityEngine;

public class SpriteNumber : MonoBehaviour {
    public Sprite[] numbers; //sprite number array
	[HideInInspector]
	public SpriteRenderer render;
		
	void Awake(){
		render = GetComponent<SpriteRenderer>();
        
		render.sprite = numbers[0];
	}
    public void SetNumber(int number) {
		gameObject.GetComponent<SpriteRenderer>().sprite = numbers[number];
	}
}
