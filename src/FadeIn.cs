/*
 * Runs the white finale transition. The coroutine fades this object's Image to white, starts the
 * video under the white, fades back, waits out the video, fades to white again to stop it, and
 * fades away. While it runs, the static finishing flag is set, which SoundFlame checks to stay
 * silent. UI buttons are invoked to hide the interface and then restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;

public class FadeIn : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }



    //真っ白フィナーレ呼び出し
    public void FadeInFinish(float videoDuration)
    {
        StartCoroutine("FadeInFinishCoroutineWhite", videoDuration);
    }

    //真っ白フィナーレ本体
    public IEnumerator FadeInFinishCoroutineWhite(float videoDuration, VideoPlayer videoPlayer, GameObject AlphaPanelForFinish, Button uiVisibleButton, Button uiInvisibleButton)
    {

        Debug.Log("finish秒数:" + videoDuration);
        Debug.Log("finish開始");
        AlphaPanelForFinish.SetActive(true);
        uiInvisibleButton.onClick.Invoke();
        NumberOfNowScript.SetIsFinishingNow(true);


        // Alpha climbs from 0 to 255 in steps of 5, which is 52 steps of at least 1/104 s each, so
        // each fade lasts roughly half a second.
        for (int i = 0; i <= 255; i += 5)
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, (byte)i);
            yield return new WaitForSeconds(1f / 104f);
        }

        videoPlayer.Play();


        for (int i = 255; i >= 0; i -= 5)
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, (byte)i);
            yield return new WaitForSeconds(1f / 104f);
        }



        // Play started about half a second ago during the fade-out, so waiting the duration minus
        // 1 and then fading for half a second puts the stop near the video's end.
        yield return new WaitForSeconds(videoDuration - 1);


        for (int i = 0; i <= 255; i += 5)
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, (byte)i);
            yield return new WaitForSeconds(1f / 104f);
        }


        videoPlayer.Stop();


        for (int i = 255; i >= 0; i -= 5)
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, (byte)i);
            yield return new WaitForSeconds(1f / 104f);
        }






        Debug.Log("finish終了");

        AlphaPanelForFinish.SetActive(false);
        NumberOfNowScript.SetIsFinishingNow(false);
        uiVisibleButton.onClick.Invoke();




    }




    // Update is called once per frame
    void Update()
    {

    }








}
