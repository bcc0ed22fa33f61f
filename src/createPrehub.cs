/*
 * Spawns a prefab loaded by name from Resources under parentObject, and clears it by destroying
 * the object tagged PrefabObj and reloading the scene named SampleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class createPrehub : MonoBehaviour
{

    public GameObject parentObject;
    public string prefabName;
    GameObject prefabObj;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreateObject()
    {

        prefabObj = (GameObject)Resources.Load(prefabName);
        GameObject instantiatedPrefabObj = Instantiate(prefabObj);
        // Passing false keeps the prefab's local placement under the parent instead of its world
        // placement.
        instantiatedPrefabObj.transform.SetParent(parentObject.transform, false);

    }

    public void UnloadObject()
    {
        Destroy(GameObject.FindGameObjectWithTag("PrefabObj"));


        SceneManager.LoadScene("SampleScene");

        // UnloadUnusedAssets starts an asynchronous unload that is not awaited here.
        Resources.UnloadUnusedAssets();

    }
}
