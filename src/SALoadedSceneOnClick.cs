using UnityEngine;

/// <summary>
/// Loads the scene named in levelName through the shared SALevelLoader when clicked.
/// </summary>
public class SALoadedSceneOnClick : SAOnClickAction {
    public string levelName;

    protected override void OnClick() {
        SALevelLoader.instance.LoadLevel(levelName);
    }
}
