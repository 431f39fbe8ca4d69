/*
 * A persistent singleton that loads a scene by name or reloads the current scene.
 */
using UnityEngine;

public class SALevelLoader : SA_Singleton<SALevelLoader>
{
    Texture2D bg;

    void Awake()
    { 
        DontDestroyOnLoad(gameObject);
    }

    public void LoadLevel(string name) {
        Application.LoadLevel(name);
    }

    public void Restart() {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
