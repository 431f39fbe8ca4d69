/*
 * Creates the plugin manager prefab once per app run; the static flag blocks copies from later
 * scene loads, and this component then removes itself.
 */
using UnityEngine;

public class InitializeMyPlugins : MonoBehaviour
{
    public GameObject myPluginsManager;

    private static bool Has_initialized = false;

    private void Awake()
    {
        if (!Has_initialized)
        {
            Has_initialized = true;
            Instantiate(myPluginsManager, Vector3.zero, Quaternion.identity);
        }
        // Destroys only this component, not its GameObject.
        Destroy(this);
    }
}
