/*
 * Keeps one persistent set of tutorial prefabs and a parallel array of their viewed flags, and
 * spawns a tutorial prefab under the tagged tutorials panel when asked.
 */
using UnityEngine;

public class ManagerTutorials : MonoBehaviour {

    public static ManagerTutorials managerTutorials;
    public GameObject[] prefabsTutorials;
    private GameObject parentTutorial;
    [HideInInspector]
    public bool[] tutorialsFeatures;
    /// <summary>
    /// CameraMovement follows the ball only while this is true.
    /// </summary>
    [HideInInspector]
    public bool endTuto;

    void Awake()
    {
        if (managerTutorials == null)
        {
            managerTutorials = this;
            // Sized once to the prefab count; LoadFeaturesTutorials copies these flags onto the
            // prefabs' FeaturesTutorials components, and SaveFeaturesTutorials copies them back,
            // index by index.
            tutorialsFeatures = new bool[managerTutorials.prefabsTutorials.Length];
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadFeaturesTutorials()
    {
        for (int i = 0; i < prefabsTutorials.Length; i++)
        {
            prefabsTutorials[i].GetComponent<FeaturesTutorials>().view = tutorialsFeatures[i];
        }
    }

    public void SaveFeaturesTutorials()
    {
        for (int i = 0; i < prefabsTutorials.Length; i++)
        {
            tutorialsFeatures[i] = prefabsTutorials[i].GetComponent<FeaturesTutorials>().view;
        }
    }

    public void StartPanelTutoGame ()
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        parentTutorial = GameObject.FindGameObjectWithTag("Panel/Tutorials");
        // numTuto is one-based, so tutorial 1 spawns prefabsTutorials[0]; the panel is looked up
        // on each call because it belongs to the current scene.
        Instantiate(prefabsTutorials[ControllerTutorials.controllerTutorials.numTuto - 1],parentTutorial.transform);
    }
    public void StartPanelTutoGameButton(int _numTuto)
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        parentTutorial = GameObject.FindGameObjectWithTag("Panel/Tutorials");
        Debug.Log("TUTORIAL Nº " + _numTuto + " - NAME PADRE: " + parentTutorial.name);
        Instantiate(prefabsTutorials[_numTuto - 1],parentTutorial.transform);
    }

  
}
