/*
 * Coordinates the character viewer. It spawns the character prefab from Resources, keeps the
 * character's button panel (one GiveIdManager per character index) in step with the prefab's
 * parts, and runs the finale video. The current character index lives in the static
 * NumberOfNowScript, so every method indexes giveIdManager with it. Each parts change writes both
 * sides: the button's ButtonSetting sprite and the prefab's MovieSetting renderer. The prefab is
 * found each time by its PrefabObj tag rather than held, so it must exist whenever the parts
 * methods run. UnloadObject stores a new index and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class CharaManager : MonoBehaviour
{
    
    //スクリプト
    PrefabManager prefabManager;
    public SoundTapScript soundTapScript;
    public SpeedSliderScript speedSliderScript;
    public SoundBgmScript soundBgmScript;
    //Prefab用
    public GiveIdManager[] giveIdManager = new GiveIdManager[3];
    public string[] prefabNameList = new string[3];
    GameObject prefabObj;
    //フィナーレ用
    public FadeIn fadeInWhite;
    public GameObject AlphaPanelForFinish;
    public VideoPlayer[] finishVideoPlayerList = new VideoPlayer[3];
    public Button uiVisibleButton;
    public Button uiInvisibleButton;
    //フィナーレボタン
    public GameObject finishButton;

    public string SceneNameForRefresh;

    //読み込みスタート
    private void Start()
    {
        soundBgmScript.Call();
    }


    /// <summary>
    /// Shows the finish button for indexes 0, 2, 4, 5, 6, 8, 9, 11 and 12, and hides it for 1, 3, 7
    /// and 10; any other index leaves it as it was. The shown set matches the indexes for which
    /// CustomFinish.getFinishMovieNumber returns a movie rather than 999.
    /// </summary>
    private void viewFinishButton()
    {
        switch (NumberOfNowScript.GetNumber())
        {
            case 0:
            case 2:
            case 4:
            case 5:
            case 6:
            case 8:
            case 9:
            case 11:
            case 12:
                finishButton.SetActive(true);
                break;

            case 1:
            case 3:
            case 7:
            case 10:
                finishButton.SetActive(false);
                break;

        }

    }



    /// <summary>
    /// Before a finale plays, forces chosen (node, part) pairs off for the current character, on
    /// both the button and the prefab, with no sound; each case lists its own pairs, and an index
    /// with no case changes nothing.
    /// </summary>
    private void dontViewJousanWhenFinishing()    //上参を表示しなくする変わりに別パーツ
    {

        switch (NumberOfNowScript.GetNumber())
        {
            case 0:
                //3-1で296751
                changePartsForceOff(3, 1);
                changePartsForceOff(6, 1);

                break;

            case 1:
                //2-1で151751
                changePartsForceOff(2, 1);

                changePartsForceOff(3, 1);
                break;

            case 2:
                //5-0で552764
                changePartsForceOff(5, 0);
                break;

            case 3:
                //3-2で183751
                changePartsForceOff(3, 2);
                break;

            case 4:
                //4-2で422764
                changePartsForceOff(4, 2);
                break;
            case 5:
                //7-2で372764
                changePartsForceOff(7, 2);
                break;

            case 6:
                //3-0で046751
                changePartsForceOff(3, 0);

                break;

            case 7:
                //4-2で422764
                changePartsForceOff(4, 2);
                break;

            case 8:
                //3-3、3-5で333764
                changePartsForceOff(3, 3);
                changePartsForceOff(3, 5);
                break;

            case 9:
                //3-3、4-0で333764
                changePartsForceOff(3, 3);

                changePartsForceOff(4, 0);
                break;

            case 10:
                //3-2、4-0で123764
                changePartsForceOff(3, 2);

                changePartsForceOff(4, 0);
                break;

            case 11:
                //3-2、7-1で273751
                changePartsForceOff(3, 2);

                changePartsForceOff(7, 1);
                break;

            case 12:
                //3-0で006764
                changePartsForceOff(3, 0);
                break;

        }

    }








    public void changeChara(int buttonId)
    {
        Debug.Log(buttonId);

        // Managed garbage is collected first, so objects it frees no longer hold assets when
        // UnloadUnusedAssets scans for unused ones.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();


        // FirstActionでも行う処理
        {
            viewFinishButton(); //基本否定形

            //giveIdを加える
            giveIdManager[NumberOfNowScript.GetNumber()].giveId();
            // The panel for the stored index gets its ids and is shown before the index is updated
            // below. FirstAction passes the stored index itself, so on that path the panel and the
            // prefab created below belong to the same character.
            giveIdManager[NumberOfNowScript.GetNumber()].setActive(true);

            //キャラ選択のトグルを同じキャラにするかどうか
            if (buttonId != NumberOfNowScript.GetNumber())
            {
                NumberOfNowScript.SetNumber(buttonId);
            }


            // By this point buttonId equals the stored index.
            CreatePrefab(buttonId);
        }

    }

    /// <summary>
    /// Loads the prefab named at prefabNameList[prefabId] from a Resources folder and parents the
    /// new instance under the object tagged MovieParent. Passing false keeps the prefab's local
    /// position, rotation and scale instead of preserving its world placement.
    /// </summary>
    public void CreatePrefab(int prefabId)
    {
        prefabObj = (GameObject)Resources.Load(prefabNameList[prefabId]);
        GameObject instantiatedPrefabObj = Instantiate(prefabObj);
        instantiatedPrefabObj.transform.SetParent(GameObject.FindGameObjectWithTag("MovieParent").transform, false);

    }

    /// <summary>
    /// Switches to character prefabId: resets the current one, sets the speed slider to 3, hides
    /// the current panel, stores the new index and reloads SceneNameForRefresh. The index survives
    /// the reload because NumberOfNowScript keeps it in static fields, and FirstAction, when
    /// present in the reloaded scene, rebuilds from it.
    /// </summary>
    public void UnloadObject(int prefabId)
    {
        // Reset must run while the old index is still stored, because it resets that character's
        // panel and needs the PrefabObj-tagged instance that is destroyed below.
        Reset();
        speedSliderScript.setSpeedZero();

        giveIdManager[NumberOfNowScript.GetNumber()].setActive(false);
        NumberOfNowScript.SetNumber(prefabId);


        //Prefabを生成しているキャラクター削除処理
        Destroy(GameObject.FindGameObjectWithTag("PrefabObj"));


        // LoadScene takes effect on a later frame, not at once, so the line below still runs in
        // the old scene.
        SceneManager.LoadScene(SceneNameForRefresh);

        Resources.UnloadUnusedAssets();

    }



    //全てのボタンを抹消
    public void Reset()
    {
        soundTapScript.Call();

        // Re-shows every node panel of the current character, then resets the button sprites and
        // the prefab parts by the same rule: independent-toggle nodes return to their
        // defaultOnParts state and single-choice nodes to part 0.
        for (int x = 0; x < giveIdManager[NumberOfNowScript.GetNumber()].giveIdNodeManager.Length; x++)
        {
            giveIdManager[NumberOfNowScript.GetNumber()].giveIdNodeManager[x].setActive(true);
        }

        //上参だけを先に全部OFF
        giveIdManager[NumberOfNowScript.GetNumber()].resetParts();

        //全ての子処理を抹消
        prefabManager = GameObject.FindGameObjectWithTag("PrefabObj").GetComponent<PrefabManager>();
        prefabManager.resetParts();
    }


    //パーツボタン
    public void changeParts(int partsManagerId, int partsId)
    {
        soundTapScript.Call();
        Debug.Log("partsManagerId: " + partsManagerId + "    partsId: " + partsId);

        // Updates the button first, then applies the same (node, part) to the prefab. Both sides
        // use the same indexing, so a node's button list and movie list must match in order and
        // length. Example: changeParts(2, 1) on a single-choice node colors button 1 and shows
        // movie 1 of node 2, graying and hiding the others.
        giveIdManager[NumberOfNowScript.GetNumber()].giveIdNodeManager[partsManagerId].changePartsButton(partsId);

        prefabManager = GameObject.FindGameObjectWithTag("PrefabObj").GetComponent<PrefabManager>();
        prefabManager.changeParts(partsManagerId, partsId);

    }

    //別変化なしON
    public void changePartsForceOn(int partsManagerId, int partsId)
    {
        Debug.Log("partsManagerId: " + partsManagerId + "    partsId: " + partsId);

        //ここには効果音はないので注意

        //強制的にＯＮにする
        giveIdManager[NumberOfNowScript.GetNumber()].giveIdNodeManager[partsManagerId].giveIdPartsManager[partsId].GetComponent<ButtonSetting>().setColorParts();

        prefabManager = GameObject.FindGameObjectWithTag("PrefabObj").GetComponent<PrefabManager>();
        // Unlike changeParts, this sets the state outright, so calling it twice leaves the part on
        // rather than toggling it back.
        prefabManager.prefabNodeManager[partsManagerId].movieList[partsId].setEnabled(true);
    }


    //別変化なしOFF
    public void changePartsForceOff(int partsManagerId, int partsId)
    {
        Debug.Log("partsManagerId: " + partsManagerId + "    partsId: " + partsId);

        //ここには効果音はないので注意

        //強制的にＯＦＦにする
        giveIdManager[NumberOfNowScript.GetNumber()].giveIdNodeManager[partsManagerId].giveIdPartsManager[partsId].GetComponent<ButtonSetting>().setGrayParts();

        prefabManager = GameObject.FindGameObjectWithTag("PrefabObj").GetComponent<PrefabManager>();
        prefabManager.prefabNodeManager[partsManagerId].movieList[partsId].setEnabled(false);
    }




    //フェードインを呼び出す
    public void FadeInFinish()
    {

        // 999 is what getFinishMovieNumber returns for characters without a finale, so the method
        // stops here before any part or video is touched.
        int finishMovieNumber = CustomFinish.getFinishMovieNumber(giveIdManager);

        Debug.Log("finishMovieNumber = " + finishMovieNumber);
        if (finishMovieNumber == 999)
        {
            Debug.Log("finishのないキャラです。");
            return;
        }


        dontViewJousanWhenFinishing();






        // Length in seconds comes from frame count over frame rate; for example, 300 frames at 30
        // fps gives 10.
        float videoDuration = finishVideoPlayerList[finishMovieNumber].frameCount /
            finishVideoPlayerList[finishMovieNumber].frameRate;
        VideoPlayer videoPlayer = finishVideoPlayerList[finishMovieNumber];


        // The video is drawn onto the camera tagged MainCamera. It is looked up here each time
        // because the scene may have been reloaded.
        videoPlayer.targetCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); //targetCamera設定

        Debug.Log("フレーム数:" + videoPlayer.frameCount + ", フレームレート:" + videoPlayer.frameRate);

        // The coroutine is started on this component, so its lifetime follows this object, while
        // its fades act on the Image of the fadeInWhite object.
        StartCoroutine(fadeInWhite.FadeInFinishCoroutineWhite(videoDuration, videoPlayer, AlphaPanelForFinish, uiVisibleButton, uiInvisibleButton));

    }

}
