/*
 * Assigns the main camera to this object's Canvas when the component starts.
 */
using UnityEngine;

public class CameraUI : MonoBehaviour
{
    private Canvas canvas;
    public void Start() {
        canvas = GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
    }
}
