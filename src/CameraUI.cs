using UnityEngine;

public class CameraUI : MonoBehaviour
{
    private Canvas c;
    /// <summary>
    /// Assigns the main camera as the canvas's event and render camera once, at startup.
    /// </summary>
    public void Start() {
        c = GetComponent<Canvas>();
        c.worldCamera = Camera.main;
    }
}
