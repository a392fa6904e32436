using UnityEngine;

public class movment : MonoBehaviour
{
    public int energy = 0;
    public int x;
    public int y;

    public bool canMove = true;

    private GameManager gm;

    void Start(){
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.DownArrow)){
            pohyb(x,y+1);
        }else if(Input.GetKeyDown(KeyCode.LeftArrow)){
            pohyb(x-1,y);
        }else if(Input.GetKeyDown(KeyCode.RightArrow)){
            pohyb(x+1,y);
        }else if(Input.GetKeyDown(KeyCode.UpArrow)){
            pohyb(x,y-1);
        }
    }

    /// <summary>
    /// x1 and y1 are grid indices; a move off the grid is blocked like a blank cell.
    /// </summary>
    public void pohyb(int x1, int y1){

        if(!canMove) return;
        // Cells off the grid, empty or unplaced block movement without costing energy.
        if(x1 < 0 || y1 < 0 || x1 >= gm.pole.GetLength(0) || y1 >= gm.pole.GetLength(1) || gm.pole[x1, y1] == null) return;
            GameObject nextPosition = gm.pole[x1, y1];

            if (nextPosition.tag == "Zed" || nextPosition.tag == "Bomba")//Natrefil jsem na stenu anebo braniciho pred bombou
            {
                if(nextPosition.GetComponentInChildren<TextMesh>() == null && !gm.safeMode){
                    gm.TheEnd(this.gameObject);
                }
                // The tile's number is the damage; an unlabeled wall or bomb keeps -1.
                int zraneni = -1;
                if(nextPosition.GetComponentInChildren<TextMesh>() != null)
                {
                    zraneni = int.Parse(nextPosition.GetComponentInChildren<TextMesh>().text);  
                }
                // In safe mode a hit that would drive energy below zero keeps the player in place
                // but costs nothing, otherwise it costs only one point.
                if(gm.safeMode){
                    if(nextPosition.GetComponentInChildren<TextMesh>() == null) return;
                    if(energy - zraneni < 0) return;
                    energy--;
                }else{
                    energy -= zraneni;
                }
                
            }else energy--;

            // Food without a number adds nothing; eaten food leaves an empty tile, so it counts once.
            if (nextPosition.tag == "Jidlo" && nextPosition.GetComponentInChildren<TextMesh>() != null)
            {
                int energyPlus = int.Parse(nextPosition.GetComponentInChildren<TextMesh>().text);
                energy += energyPlus;
                Destroy(nextPosition);
                gm.place(gm.prazdno, x1, y1);
            }

            // The position is committed after all energy changes, so ending and winning see the
            // new cell.
            x = x1;
            y = y1;

        transform.position = new Vector3(gm.startPosition.transform.position.x + x, gm.startPosition.transform.position.y - y, transform.position.z);
            
            gm.Energy.text = "Energy: " + energy;
            // Zero energy is still playable; only a negative value ends the game.
            if (energy < 0)
            {
                gm.TheEnd(this.gameObject);
            }
            // A step that ends the game is not a win, even on the goal.
            else if (nextPosition.tag == "Cil")
            {
                gm.Win(this.gameObject);
            }
    }
}
