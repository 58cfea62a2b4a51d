/*
 * Moves the player with the virtual joystick and reacts to tagged objects: triggers record save
 * points, end the level, or change the attached RotationScript's speed and direction, and hitting
 * a wall plays a sound and sends the player back to the last save point. The joystick handler is
 * added in Start and removed in OnDisable.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //存档点
    private Transform savePoint;
    //移动速度
    public float moveSpeed;
    //胜利
    public GameObject win;
    //虚拟摇杆
    public GameObject easyTouch;

    private AudioSource audios;

    private RotationScript rotationScript;

    void Start()
    {
        audios = GetComponent<AudioSource>();
        rotationScript = GetComponent<RotationScript>();
        //注册相对应的摇杆事件
        EasyJoystick.On_JoystickMove += On_JoystickMove;
    }

    void On_JoystickMove (MovingJoystick move)
    {
         // Displacement is axis times frame time times moveSpeed on x and y, leaving z unchanged.
         transform.position = new Vector3(transform.position.x + move.joystickAxis.x * Time.deltaTime * moveSpeed,
                                          transform.position.y + move.joystickAxis.y * Time.deltaTime * moveSpeed, transform.position.z);
	}


    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "savepoint":
                savePoint = other.transform;
                break;
            case "endpoint":
                easyTouch.SetActive(false);
                // Freezing time also stops the level timer in GameUIController while the win panel
                // is shown.
                Time.timeScale = 0;
                win.SetActive(true);
                break;
            case "wall":
                break;
            case "spring":
                // Multiplying by -1 reverses the rotation from its current sense.
                rotationScript.direction *= -1;
                break;
            case "stop":
                rotationScript.speed = 0;
                break;
            case "continue":
                rotationScript.speed = 70f;
                break;
            default:
                break;

        }


    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        switch (coll.collider.tag)
        {
            case "wall":
                //碰撞的时候播放声音
                audios.Play();
                // A wall hit always sets a negative direction rather than flipping it.
                rotationScript.direction = -1;
                transform.position = savePoint.position;
                break;
            default:
                break;

        }
    }

    void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
    }
}
