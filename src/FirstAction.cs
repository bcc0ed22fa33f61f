/*
 * On each scene start, rebuilds the current character by calling CharaManager.changeChara with the
 * stored index. On the first load only, it also starts preparing every finale video so each is
 * ready to play later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class FirstAction : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("ResetIEnum");
    }

    private IEnumerator ResetIEnum()
    {

        // A zero-second wait still resumes on a later frame, so the rebuild runs after this
        // frame's Start calls.
        yield return new WaitForSeconds(0f); //wait

        GameObject.FindGameObjectWithTag("CharaManager").GetComponent<CharaManager>().changeChara(NumberOfNowScript.GetNumber());

        if (NumberOfNowScript.GetIsFirst())
        {
            foreach(VideoPlayer vp in GameObject.FindGameObjectWithTag("CharaManager").GetComponent<CharaManager>().finishVideoPlayerList)
            {
                vp.Prepare(); //読み込みを開始する
                Debug.Log("finish事前読み込み中");
            }

            // IS_FIRST is static, so it stays false across scene reloads.
            NumberOfNowScript.SetIsFirst(false);
        }


    }


}
