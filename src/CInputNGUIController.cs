using UnityEngine;
using System.Collections;

/// <summary>
/// Handles input for NGUI.
/// </summary>
public class CInputNGUIController : MonoBehaviour {

    /// <summary>
    /// Filled by ConfigureCamera with the first UICamera found in the loaded scene; stays null if
    /// the scene has none.
    /// </summary>
    private UICamera sceneCamera;
    public string submitKeyName = "Menu OK";        //change in case you use a different name in CInput 
    public string cancelKeyName = "Menu BACK";      //change in case you use a different name in CInput 

    private static CInputNGUIController _instance = null;

    public static CInputNGUIController instance
    {
        get
        {
            // Lazily creates a controller object, so callers never get null even if none was
            // placed in a scene.
            if (_instance == null)
            {
                GameObject newControllerGO = new GameObject("CInputNGUIController");
                _instance = newControllerGO.AddComponent<CInputNGUIController>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // Only the first instance survives and initialises cInput; later copies from reloaded
        // scenes destroy themselves.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            cInput.Init();
            // The actions exist from the first run on: keyboard first, a joystick second.
            InputSet.SetDefaults("Default-KeyboardOnly", "Default-Joystick");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {

    }

    void Start()
    {
        StartCoroutine("ConfigureCamera");
    }

    void OnLevelWasLoaded(int level) { //called when level changes
        StartCoroutine("ConfigureCamera");
    }

    //events
    public void OnConfigurationChanged() {
        StartCoroutine("ConfigureCamera");
    }


    IEnumerator ConfigureCamera() {
        // Waits one frame so objects in the newly loaded scene exist before searching for the
        // camera.
        yield return null;

        sceneCamera = (UICamera)FindObjectOfType(typeof(UICamera));
        if (sceneCamera != null)
        {
            //set up input keys for NGUI submit and cancel from CInput
            sceneCamera.submitKey0 = cInput.ConvertString2Key(cInput.GetText(submitKeyName, 1));
            sceneCamera.submitKey1 = cInput.ConvertString2Key(cInput.GetText(submitKeyName, 2));
            sceneCamera.cancelKey0 = cInput.ConvertString2Key(cInput.GetText(cancelKeyName, 1));
            sceneCamera.cancelKey1 = cInput.ConvertString2Key(cInput.GetText(cancelKeyName, 2));
        }
    }


}
