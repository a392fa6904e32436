/*
 * Holds a loaded map: grid width and height, 1-based start and goal coordinates with starting
 * energy, and comma-separated cell rows.
 */
using System.Collections.Generic;

[System.Serializable]
public class MapJSON
{
    public int SIRKA;
    public int VYSKA;
    public Dictionary<string , int> START;
    public Dictionary<string , int> CIL;
    public List<string> PLAN;
}
