using UnityEngine;

public class RotationScript : MonoBehaviour {

	public  float speed = 2f;
	public  int  direction = 1;
	//负数逆时针，正数顺时针
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per second, signed by direction. Speed 70 gives 70° per second, and
		// 0 halts.
		transform.eulerAngles += new Vector3 (0, 0, speed * Time.deltaTime * direction);
	}

}
