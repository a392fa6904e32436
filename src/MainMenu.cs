using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.UI;
using Newtonsoft.Json;


public class MainMenu : MonoBehaviour
{
    

    public void LoadMap(){
            // EditorUtility only exists inside the Unity editor; a player has no file panel, and
            // an empty path (a cancelled panel) loads nothing.
#if UNITY_EDITOR
            string path = EditorUtility.OpenFilePanel("Open MAP", "", "json");
#else
            string path = "";
#endif
            if(path == "") return;
            string json = System.IO.File.ReadAllText(path);
            Debug.Log (path);
            MapJSON mapJson = JsonConvert.DeserializeObject<MapJSON>(json);
            StartGame(mapJson);
    }
    public void StartGame(MapJSON map){
        // Old tiles are removed before generation so two maps never overlap.
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().RemoveObjects();
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().generateMap(map);
        // Deactivating the menu makes later FindWithTag("MainMenu") calls return null.
        GameObject.FindWithTag("MainMenu").SetActive(false);
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Energy.enabled = true;
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Energy.text = "Energie: " + map.START["E"];
    }
}
