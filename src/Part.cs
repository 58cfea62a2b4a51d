/*
 * Holds one level's save record and the shared static state that carries the save, the chosen
 * level and the save file path between scenes.
 */
using UnityEngine;
using LitJson;

public class Part : MonoBehaviour
{
    public int map;
    public int part;
    public bool canChose;
    public int score;
}

public class Globel
{
    public static  Part[] parts;
    //为了找到数据以及给接下来的场景传参，写为全局变量
    public static int witchMap;
    public static int witchPart;
    //用来写入的位置
    public static string url = Application.persistentDataPath + "/date.txt";
}
