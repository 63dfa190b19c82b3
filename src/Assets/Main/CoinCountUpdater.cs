/*
 * Rewrites the child CoinNumber text with CoinModel.GetCoinCount every half second once
 * StartUpdate is called, looping for as long as the coroutine keeps running on its object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class CoinCountUpdater : MonoBehaviour
{
       public void StartUpdate()
       {
        StartCoroutine("CountUpdate");
       }

       IEnumerator CountUpdate()
       {
            while(true)
            {
                transform.Find("CoinNumber").GetComponent<TextMeshPro>().text = "" +CoinModel.GetCoinCount();
                yield return new WaitForSeconds(0.5f);
            }
       }
}
