using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Newtonsoft.Json;

public class GameManager : MonoBehaviour
{
    public GameObject startPosition;
    public GameObject[,] pole;
    public GameObject zed;
    public GameObject cil;
    public GameObject pac_man;
    public GameObject jidlo;
    public GameObject prazdno;
    public GameObject bomba;

    public bool safeMode = false;

    public Toggle safe;

    public Text Energy;
    public MapJSON jsonmap;


    public GameObject restart;
    public Text win_end;

    private void Update()
    {
        if(safe.isOn)
            safeMode = true;
        else
            safeMode = false;
    }

    public void generateMap(MapJSON map)
    {
        jsonmap = map;
        // The grid is indexed [column, row], so x runs across SIRKA and y down VYSKA.
        pole = new GameObject[map.SIRKA, map.VYSKA];
        for (int i = 0; i < map.VYSKA; i++)
        {
            // Each PLAN row holds comma-separated cells; a row with fewer than SIRKA cells throws
            // when indexed.
            string[] row = map.PLAN[i].Split(',');
            for (int j = 0; j < map.SIRKA; j++)
            {
                // Cells matching no letter leave their grid slot null, and the player cannot step
                // there.
                if (row[j].Contains("V"))
                {
                    place(prazdno, j, i);
                    continue;
                } 
                if (row[j].Contains("J"))
                {
                    // Substring(1) drops the type letter; the rest is the number shown on the
                    // tile, so "J5" shows "5", and a bare "J" gets no label.
                    string text = row[j].Substring(1);
                    if(text == "")
                        place(jidlo, j, i);
                    else
                        place(jidlo, j, i, text);
                    continue;
                }
                if(row[j].Contains("Z")) 
                {
                    string text = row[j].Substring(1);
                    if(text == "")
                        place(zed, j, i);
                    else
                        place(zed, j, i, text);
                    continue;
                }
                 if(row[j].Contains("B")) 
                {
                    string text = row[j].Substring(1);
                    if(text == "")
                        place(bomba, j, i);
                    else
                        place(bomba, j, i, text);
                    continue;
                }

            }
        }
        // START and CIL coordinates are 1-based in the file; subtracting one maps X=1,Y=1 to grid
        // [0,0].
        GameObject player = place(pac_man, map.START["X"] - 1, map.START["Y"] - 1);
        player.GetComponent<movment>().energy = map.START["E"];
        player.GetComponent<movment>().x = map.START["X"] - 1;
        player.GetComponent<movment>().y = map.START["Y"] - 1;
        // The goal overwrites whatever tile was placed at its cell in the grid.
        place(cil, map.CIL["X"]- 1, map.CIL["Y"]- 1);
        Energy.text = "Energy: " + map.START["E"];
    }
    public GameObject place(GameObject obj, int x, int y)
    {
        // Each grid step is one world unit; y goes down the screen as the row index grows.
        GameObject aktual = Instantiate(obj, new Vector3(startPosition.transform.position.x + x, startPosition.transform.position.y - y, 0), Quaternion.identity);
        pole[x,y] = aktual;
        if (aktual.GetComponent<TextMesh>())
        {
            // Tiles without a label lose their TextMesh, so later lookups for it return null.
            Destroy(aktual.GetComponent<TextMesh>());
        }
        return aktual;
    }

    public GameObject place(GameObject obj, int x, int y, string text)
    {
        GameObject aktual = Instantiate(obj, new Vector3(startPosition.transform.position.x + x, startPosition.transform.position.y - y, 0), Quaternion.identity);
        aktual.GetComponentInChildren<TextMesh>().text = text;

        pole[x, y] = aktual;

        return aktual;
    }

    public void TheEnd(GameObject player){
        player.GetComponent<movment>().canMove = false;
        win_end.enabled = true;
        win_end.text = "Konec";
    }

    public void Win(GameObject player)
    {
        player.GetComponent<movment>().canMove = false;
        win_end.enabled = true;
        win_end.text = "Výhra";
    }

    public void Restart()
    {
        // Existing objects are cleared by tag before rebuilding from the stored map, keeping the
        // grid from holding stale objects.
        RemoveObjects();
        generateMap(jsonmap);
        win_end.text = "";
        win_end.enabled = false;
    }
    /// <summary>
    /// Only objects carrying these six tags are removed; anything else placed stays in the scene.
    /// </summary>
    public void RemoveObjects(){
        Destroy(GameObject.FindGameObjectWithTag("Cil"));
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        
        GameObject[] walls;
        walls = GameObject.FindGameObjectsWithTag("Zed");
        GameObject[] bombs;
        bombs = GameObject.FindGameObjectsWithTag("Bomba");
        GameObject[] food;
        food = GameObject.FindGameObjectsWithTag("Jidlo");

        GameObject[] empties;
        empties = GameObject.FindGameObjectsWithTag("Prazdne");

        for (int i = 0; i < walls.Length; i++)
        {
            Destroy(walls[i]);
        }
        for (int i = 0; i < bombs.Length; i++)
        {
            Destroy(bombs[i]);
        }
        for (int i = 0; i < food.Length; i++)
        {
            Destroy(food[i]);
        }
        for (int i = 0; i < empties.Length; i++)
        {
            Destroy(empties[i]);
        }

    }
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
        // Goes through the object tagged GameManager rather than this instance.
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().RemoveObjects();
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().generateMap(map);
        // Deactivating the menu makes later FindWithTag("MainMenu") calls return null, so a later
        // load skips it.
        GameObject.FindWithTag("MainMenu")?.SetActive(false);
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Energy.enabled = true;
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Energy.text = "Energie: " + map.START["E"];
    }
}
