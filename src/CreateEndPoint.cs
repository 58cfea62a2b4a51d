/*
 * Places the endpoint at a random child position.
 */
using UnityEngine;

     //用来随机创建ednpoint
     public class CreateEndPoint : MonoBehaviour
     {
         //目标
         public GameObject endPoint;
 
         void Start()
         {
             // The integer overload excludes the upper bound, giving 0 to 20, so at least 21
             // children are needed.
             int index = Random.Range(0, 21);
             Instantiate(endPoint, transform.GetChild(index).position, Quaternion.identity);
         }
     }
