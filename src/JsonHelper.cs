/*
 * Converts between JSON and arrays through a one-field Wrapper, since JsonUtility cannot read or
 * write a bare top-level array. The instance loader starts a coroutine that parses a JSON array of
 * strings. It passes each string to CDao.Instance.addNewCharacter, then calls
 * cStatusController.initCStatus once. loadJsonString finds a named JSON file under the data path,
 * falling back to the persistent data path.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class JsonHelper : Singleton<JsonHelper> {

    /// <summary>
    /// The JSON must be an object with an "array" field; for example {"array":["a","b"]} gives a
    /// two-element array.
    /// </summary>
    [System.Serializable]
    public class Wrapper<T> {
        public T[] array;
    }

    public CStatusController cStatusController;
    public PopInfoController popInfoController;
    /// <summary>
    /// A JSON text without an "array" field yields whatever JsonUtility leaves in that field rather
    /// than the items.
    /// </summary>
    public static T[] jsonFromArray<T>(string json) {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.array;
    }
    public static T[] jsonFromFirebaseArray<T>(string json) {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.array;
    }
    public static string arrayToJson<T>(T[] array) {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.array = array;
        return JsonUtility.ToJson(wrapper);
    }




    // Use this for initialization
    void Start() {


    }

   
    public void save() {

    }

    /// <summary>
    /// The load runs in a coroutine, so this component must be on an active GameObject for
    /// StartCoroutine to run it.
    /// </summary>
    public void load(string json) {
        Debug.Log("로딩전 cList.Count : " + CDao.Instance.CList.Count);
        StartCoroutine(CoLoadCListJson(json));
    }

    private IEnumerator CoLoadCListJson(string json) {
        // Null input ends the coroutine with no characters added and no initCStatus call.
        if (json == null) {
            yield break;
        }
        Debug.Log(json);
        Wrapper<string> wrapper = new Wrapper<string>();
        wrapper.array = jsonFromArray<string>(json);
        // Strings are passed in array order, and duplicates are passed as many times as they
        // appear.
        foreach (string item in wrapper.array) {
            CDao.Instance.addNewCharacter(item);
        }
        // Runs only after every item is added, so the status refresh sees the full list.
        cStatusController.initCStatus();
        yield return null;
    }

    private IEnumerator CoLoadCListJson() {
        // Same steps as the overload above, but the JSON comes from the file named saveJson.
        string json = loadJsonString("saveJson");
        if (json == null) {
            yield break;
        }
        Debug.Log(json);
        Wrapper<string> wrapper = new Wrapper<string>();
        wrapper.array = jsonFromArray<string>(json);
        foreach (string item in wrapper.array) {
            CDao.Instance.addNewCharacter(item);
        }
        cStatusController.initCStatus();
        yield return null;
    }

    /// <summary>
    /// With fileName "saveJson", it tries Application.dataPath + "/Resources/saveJson.json" first,
    /// then the same path under persistentDataPath, and returns null if neither exists.
    /// </summary>
    private string loadJsonString(string fileName) {
        string assetPath = Application.dataPath + "/Resources/" + fileName + ".json";
        if (System.IO.File.Exists(assetPath)) {
            return System.IO.File.ReadAllText(assetPath);
        } else {
            string persistentPath = Application.persistentDataPath + "/Resources/" + fileName + ".json";
            string str = System.IO.File.Exists(persistentPath) ? System.IO.File.ReadAllText(persistentPath) : null;
            if (str != null) {
                return str;
            } else {
                Debug.Log("JsonHelper - loadJsonString()] : File Not Found - " + fileName);
                return null;
            }
        }
    }

    public string makeCListJson() {
        StringBuilder cListJsonBuilder = new StringBuilder();
        cListJsonBuilder.Append("{ \"cList\":[{");
        cListJsonBuilder.Append("}]}");
        return null;
    }
}
