/*
 * Scene bootstrap singleton. Awake publishes instance, and Start runs Init. Init loads or creates
 * settings, optionally destroys every other GameObject, instantiates the prefabs named in
 * systemGameObjects from Resources, and fades in from black. LetScene fades to black and loads
 * another scene asynchronously. Both fades build a fresh overlay canvas through LetFader. Settings
 * live in Data.json under the persistent data path and are written on first start or whenever
 * SaveSettings is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class LifeCycle : MonoBehaviour {

    /* rules */

    public bool             isRemoveData;
    public bool             isGameAvailable = true;
    public bool             isFirstStart = true;
    public bool             isClearScene = true;

    public string           dataPath;

    /* system objects */

    public List<string>     systemGameObjects = new List<string>();

    /* datawarehouse */

    public UserInterfaceElement startupUIE;
    [HideInInspector]public GameSettings settings;

    /* directory */

    public static LifeCycle instance;
    
	/// <summary>
	/// Assigning instance in Awake lets other scripts reach it from their own Start methods.
	/// </summary>
	private void Awake ()
    {
        GetReferences();
	}
    
    private void Start ()
    {
        Init();
    }
    
    // get references

    private void GetReferences ()
    {
        instance = this;
    } 

    // init

    public void Init()
    {
        LoadSettings();
        // ClearScene collects its target list before SpawnSystemObjects runs, so freshly spawned
        // system objects are never destroyed.
        ClearScene();
        SpawnSystemObjects();
        StartCoroutine(OpeningScene());
    }
    
    // update

    private void Update ()
    {
        // At 30 fps each fade of ten 0.1 steps lasts about a third of a second.
        Application.targetFrameRate = 30; 
    }

    // save and load game settings

    public void LoadSettings()
    {
        dataPath = Application.persistentDataPath + "/Data.json";

        // isRemoveData discards the saved file, so defaults are used and saved again.
        if (isRemoveData)
        {
            File.Delete(dataPath);
        }

        if (File.Exists(dataPath))
        {
            isFirstStart = false;

            string dataAsJson = File.ReadAllText(dataPath);
            settings = JsonUtility.FromJson<GameSettings>(dataAsJson);

            Debug.Log("Game has been loaded from persistent data.");
        }
        else
        {
            isFirstStart = true;

            // A new GameSettings has all three volumes at 0, and those zeros are saved and
            // applied.
            settings = new GameSettings();
            Debug.Log("Game has been loaded from default.");

            SaveSettings();
        }

        // This runs on both branches; it must come after settings is assigned and before Apply.
        settings.Init();
        settings.Apply();
    }

    public void SaveSettings()
    {
        string dataAsJason = JsonUtility.ToJson(settings, true);
        File.WriteAllText(dataPath, dataAsJason);
    }

    // public routines

    public void LetScene(string scene)
    {
        StartCoroutine(LoadingScene(scene));
    }

    // any purpose functions

    public void SpawnSystemObjects ( )
    {
        if (systemGameObjects.Count != 0)
        {
            foreach (string systemGameObject in systemGameObjects)
            {
                // Resources.Load returns null for a name not found under a Resources folder, and
                // Instantiate then throws.
                Instantiate(Resources.Load<GameObject>(systemGameObject));
            }
        }
    }

    public void ClearScene()
    {
        if (isClearScene)
        {
            GameObject[] gameObjects = FindObjectsOfType<GameObject>();

            foreach (GameObject gameObject in gameObjects)
            {
                // Only this GameObject is spared; its children and any parent are also in the
                // list, so LifeCycle only survives when it sits at the scene root with no children
                // it needs.
                if (gameObject != this.gameObject)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    // co-routines

    IEnumerator OpeningScene()
    {
        Image faderImage = LetFader();
        Color faderColor = Color.black;
        faderImage.color = faderColor;

        // Alpha starts at 1 and drops 0.1 per frame, about ten frames.
        while (faderColor.a > 0f)
        {
            faderColor.a -= 0.1f;
            faderImage.color = faderColor;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSecondsRealtime(0f);

        isGameAvailable = true;

        // The fader image's parent is the overlay canvas made by LetFader, so the whole overlay is
        // removed.
        Destroy(faderImage.transform.parent.gameObject);
 
        yield return null;
    }

    IEnumerator LoadingScene(string scene)
    {
        Image faderImage = LetFader();
        Color faderColor = new Color(0f, 0f, 0f, 0f);
        faderImage.color = faderColor;

        while (faderColor.a < 1f)
        {
            faderColor.a += 0.1f;
            faderImage.color = faderColor;
            yield return new WaitForEndOfFrame();
        }

        // The default single-mode load unloads the current scene, taking this object and the black
        // fader with it.
        AsyncOperation asyncLoadScene = SceneManager.LoadSceneAsync(scene);
 
        while (!asyncLoadScene.isDone)
        {
            yield return null;
        }

        yield return null;
    }

    // general

    private Image LetFader()
    {
        Canvas newCanvas = new GameObject("New Canvas").AddComponent<Canvas>();
        newCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        // The "Fader" sorting layer has to exist in the project's sorting layers.
        newCanvas.sortingLayerName = "Fader";

        GameObject gameObject = CustomCanvasRendererObjects.CanvasRendererObject(newCanvas.transform);

        return gameObject.GetComponent<Image>();
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        // Runs on gaining and on losing focus alike, since hasFocus is not checked.
        UserInterfaceSystem.Instance.LetUIE(typeof(UIE_Navigation));
    }

}
