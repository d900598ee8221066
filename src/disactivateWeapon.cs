/*
 * Hides the object's sprite and resets its local scale to 0.8 × 0.8 × 1.
 */
using UnityEngine;

public class disactivateWeapon : MonoBehaviour {

	public disactivateWeapon() {
		
	}

    public void Disactivate() {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<Transform>().localScale = new Vector3(0.8f,0.8f,1f);
    }
}
