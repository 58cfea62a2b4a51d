/*
 * Keeps the camera on the player.
 */
using UnityEngine;

public class CameraContrpller : MonoBehaviour {

    //主角的坐标，相机一直以主角的坐标为基准
    public Transform play;

	void LateUpdate () {
        // The -10 on z keeps the camera in front of the 2D scene.
        transform.position = play.position + new Vector3(0, 0, -10);
	}
}
