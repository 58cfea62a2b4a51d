/*
 * Drives the level-select scene: it reloads the save, enables only unlocked level buttons, slides
 * map panels in and out, and passes the chosen map and part to the level scene through Globel.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    //用来判断与记录数据
    public Part[] parts;
    //用来过渡画面
    public GameObject[] maps;

    void Awake()
    {
        //切换当前场景的时候，读取关卡信心
        ReadJson.GetInstance().Read(Globel.url);
        // Refrush reads Globel.parts, so it has to follow the read.
        Refrush();
    }


    public void Refrush()
    {
        for (int i = 0; i < Globel.parts.Length; ++i)
        {
            if (Globel.parts[i].canChose == true)
            {
                // The scene's parts array is matched to Globel.parts by index, and an unlocked
                // button's first child shows sprite "g" plus the part number plus one, e.g. "g5"
                // for part 4.
                parts[i].GetComponent<UIButton>().enabled = true;
                parts[i].gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = "g" + (parts[i].part + 1);
            }
            else
            {
                parts[i].GetComponent<UIButton>().enabled = false;
            }
        }
    }


    public void OnClickUP()
    {
        maps[1].SetActive(true);
        maps[1].GetComponent<TweenPosition>().PlayForward();
    }

    public void OnClickLEFT()
    {
        maps[3].SetActive(true);
        maps[3].GetComponent<TweenPosition>().PlayForward();
    }

    public void OnClickRIGHT()
    {
        maps[0].SetActive(true);
        maps[0].GetComponent<TweenPosition>().PlayForward();
    }

    public void OnClickBACK(TweenPosition tp)
    {
        tp.PlayReverse();
    }

    public void OnClickToBegin(Part part)
    {
        // The scene name follows "map{map}_{part}", e.g. "map2_0".
        Application.LoadLevel("map" + part.map + "_" + part.part);
        Globel.witchMap = part.map;
        Globel.witchPart = part.part;
    }

    void Update()
    {
 
        if(Input.GetKey(KeyCode.Escape))
            Application.LoadLevel("begin");
    }
}
