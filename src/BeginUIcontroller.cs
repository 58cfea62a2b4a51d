/*
 * Starts the game from the title screen, seeding a fresh 27-entry level save when none exists, and
 * handles the guide panel and the Escape exit prompt through NGUI tweens.
 */
using UnityEngine;
using LitJson;

     public class BeginUIcontroller : MonoBehaviour
     {
         public GameObject guide;
         public GameObject exitWindows;

         public void OnClickToBeginGame()
         {
             //为了获得日期文件，开始时判断文件是否存在
             if (WriteJson.GetInstance().DateHave(Globel.url) == false)
             {
                 //不存在就创建一个，并写进去
                 Part[] parts = new Part[27];
                 // Builds 3 maps of 9 levels, e.g. i = 13 gives map 1, part 4.
                 for (int i = 0; i < parts.Length; i++)
                 {
                     Part part = new Part();
                     //算出map与part
                     part.map = i / 9;
                     part.part = i % 9;
                     part.canChose = false;
                     part.score = 0;
                     parts[i] = part;
                 }
                 //每张地图的第一关都可以通过
                 parts[0].canChose = true;
                 parts[9].canChose = true;
                 parts[18].canChose = true;
                 // Write only writes when the file is absent, so an existing save is never
                 // overwritten here.
                 WriteJson.GetInstance().Write(Globel.url, parts);
             }
             Application.LoadLevel("chosemap");
         }

         public void OnClickToExitGame()
         {
             Application.Quit();
         }

         public void OnClickToGuide()
         {
             guide.SetActive(true);
             guide.GetComponent<TweenPosition>().PlayForward();
         }

         public void OnClickToBack()
         {
             guide.GetComponent<TweenPosition>().PlayReverse();
         }

         public void Yes()
         {
             Application.Quit();
         }

         public void No()
         {
             exitWindows.GetComponent<TweenScale>().PlayReverse();
         }
         void Update()
         {
             // GetKey is true every frame the key is held, so the prompt's tween is replayed each
             // of those frames.
             if (Input.GetKey(KeyCode.Escape))
             {
                 exitWindows.SetActive(true);
                 exitWindows.GetComponent<TweenScale>().PlayForward();
             }
         }
     }
