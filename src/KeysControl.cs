/*
 * Moves the object 0.3 units per frame along its own axes while numpad 4/6, 8/2 or 9/7 are held,
 * without scaling by frame time; when both keys of a pair are held, the later check wins.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

public class KeysControl : MonoBehaviour
{
    void Update()
    {
      float s = 0.3f;
      Vector3 v;
      v.x = 0;
      v.y = 0;
      v.z = 0;
      if (Input.GetKey(KeyCode.Keypad9)) v.z = s;
      if (Input.GetKey(KeyCode.Keypad7)) v.z = -s;
      if (Input.GetKey(KeyCode.Keypad4)) v.x = -s;
      if (Input.GetKey(KeyCode.Keypad6)) v.x = s;
      if (Input.GetKey(KeyCode.Keypad8)) v.y = s;
      if (Input.GetKey(KeyCode.Keypad2)) v.y = -s;
      transform.Translate(v);
    }
}
