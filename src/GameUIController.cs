/*
 * Runs one level's UI: the scene starts frozen until the begin button, a timer counts play time,
 * and each exit path saves through Rewrite before loading the next scene. The level index is
 * witchMap * 9 + witchPart into Globel.parts, e.g. map 1, part 4 is entry 13.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour
{

    public UILabel bestTime;

    public UILabel nowTime;

    public UILabel nowPart;

    public TweenPosition begin;

    public TweenPosition win;

    private float time;

    public GameObject easyTouch;

    void Awake()
    {
        // With timeScale at 0, Time.deltaTime is 0, so the timer in Update stays at zero until
        // OnClickToBegin.
        Time.timeScale = 0;
        nowPart.text = "关卡：" + (Globel.witchMap + 1) + "-" + (Globel.witchPart + 1);
        bestTime.text = "最佳时间：" + TimeTranlate.IntToString(Globel.parts[Globel.witchMap * 9 + Globel.witchPart].score);
    }

    public void OnClickToBegin()
    {
        easyTouch.SetActive(true);
        Time.timeScale = 1;
        begin.PlayReverse();
    }


    public void OnClickToBack()
    {
        Rewrite();
        Time.timeScale = 1;
        win.gameObject.SetActive(false);
        Application.LoadLevel("chosemap");
    }

    public void OnClickToRestart()
    {
        Time.timeScale = 1;
        Rewrite();
        Application.LoadLevel("map" + Globel.witchMap + "_" + Globel.witchPart);
    }

    public void OnClickToNext()
    {
        Time.timeScale = 1;
        Rewrite();
        // Map 2, part 8 is the last of the 27 levels, so there is no next scene to load.
        if ((Globel.witchMap == 2) && (Globel.witchPart == 8))
            return;
        Globel.witchPart++;
        // Part 8 of map 0 rolls over to part 0 of map 1, loading "map1_0".
        if (Globel.witchPart == 9)
        {
            Globel.witchMap++;
            Globel.witchPart = 0;
        }
        Application.LoadLevel("map" + Globel.witchMap + "_" + Globel.witchPart);
    }

    public void Rewrite()
    {
        //保存游戏结构，除了判断文件存不存在，还要进行相应修改,没有时间或者时间更长都不重新写入
        if (Globel.parts[Globel.witchMap * 9 + Globel.witchPart].score == 0)
            Globel.parts[Globel.witchMap * 9 + Globel.witchPart].score = (int)time;
        else if (Globel.parts[Globel.witchMap * 9 + Globel.witchPart].score > time)
            Globel.parts[Globel.witchMap * 9 + Globel.witchPart].score = (int)time;
        // Unlocks the following index, which for a map's last level is the next map's first level;
        // the bound check stops it past entry 26.
        if (Globel.witchMap * 9 + Globel.witchPart + 1 < Globel.parts.Length)
            Globel.parts[Globel.witchMap * 9 + Globel.witchPart + 1].canChose = true;
        WriteJson.GetInstance().ReWrite(Globel.url, Globel.parts);
    }

    void Update()
    {
        //记录时间 
        if (Time.frameCount % 30 == 0 )
            nowTime.text = "当前时间：" + TimeTranlate.IntToString((int)time);
        time += Time.deltaTime;
        if (Input.GetKey(KeyCode.Escape))
        {
            Time.timeScale = 1;
            Application.LoadLevel("chosemap");
        }
    }
}
