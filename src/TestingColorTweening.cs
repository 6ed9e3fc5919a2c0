/*
 * Tweens a color from red to green over one second on this object and logs each step with a
 * parameter array holding the string "2", since "" + "" + 2 joins into "2".
 */
using UnityEngine;

public class TestingColorTweening : MonoBehaviour {

	// Use this for initialization
	void Start () {
        LeanTween.value (gameObject, Color.red, Color.green, 1f).setOnUpdate(OnTweenUpdate).setOnUpdateParam(new object[]{""+""+2});
	}
	private void OnTweenUpdate(Color update, object obj){
        // obj is cast back to the object[] given to setOnUpdateParam.
        object[] arr = obj as object[];
        Debug.Log("update:"+update+" obj:"+arr[0]);
	}
  
}
