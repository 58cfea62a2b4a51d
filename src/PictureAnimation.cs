/*
 * Blinks a sprite between two frames every 0.3 seconds.
 */
using UnityEngine;

public class PictureAnimation : MonoBehaviour
{
    //用来记录当前图像的显示顺序，0 1 0 1 0 1 
    private int index;
    //为了设置时间间隔
    private float time;
    //用来显示该用哪张图片
    private UISprite sprite;
    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }
    void Update()
    {
        // On the swap frame no time is added, and the counter restarts from 0.
        if (time > 0.3f)
        {
            //满足时间间隔再切换图片
            index++;
            // The modulo keeps index at 0 or 1, giving "click0" or "click1".
            index = index % 2;
            sprite.spriteName = "click" + index;
            time = 0;
        }
        else
            time += Time.deltaTime;

    }
}
