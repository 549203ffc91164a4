using UnityEngine;

public class GlobalControl : MonoBehaviour
{
    public static GlobalControl Instance;
    public int maxFPS;

    /// <summary>
    /// The first instance survives scene loads; copies created by reloading a scene destroy
    /// themselves, so the stored maxFPS is kept.
    /// </summary>
    void Awake() {
        //If we don't have an instance of this class, create one and mark it as dont destroy on load
        if(Instance == null) {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        } // Since we would only have one instance of this class we can then go ahead and destroy any others
        else if(Instance != this) {
            Destroy(gameObject);
        }
    }
}
