/*
 * Pulses the object's scale between 1.2 and 1 for two seconds after StartAnimating, then eases it
 * back to 1. Each frame Lerp covers 15 × deltaTime of the remaining gap, about a quarter at 60
 * fps.
 */
using UnityEngine;


public class PointIncrement : MonoBehaviour {

	bool animating;
	float targetScale;

	float speed = 15;
	float high = 1.2f;
	float low = 1f;

	float animatingTime;

	float changeMargin = 0.01f;
	public void StartAnimating(){
		animating = true;
		targetScale = high;
		animatingTime = Time.time + 2;
	}
	void Update () {
		if(animating){
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(targetScale,targetScale,targetScale), speed * Time.deltaTime);
			CheckTargetScale();
		}
		else {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1,1,1), speed * Time.deltaTime);
		}
		if(Time.time > animatingTime){
			animating = false;
		}
	}
	/// <summary>
	/// The target flips once the x scale is within 0.01 of it, which makes the pulse.
	/// </summary>
	void CheckTargetScale(){
		if(Mathf.Abs(targetScale - transform.localScale.x) < changeMargin){
			if(targetScale == high){
				targetScale = low;
			}
			else {
				targetScale = high;
			}
		}
	}
	
}
