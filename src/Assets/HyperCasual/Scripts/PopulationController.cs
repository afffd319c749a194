/*
 * Spawns the saved number of each prefab at shuffled spawn points, and adds level rewards to those
 * saved counts in PlayerPrefs. Init reads one stored count per prefab, keyed by the prefab's name,
 * and sums them. It draws a random order of as many spawn-point indices as fit, then gives each
 * stored unit the next index until the points run out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopulationController : MonoBehaviour
{
    public static PopulationController instance;
    public Transform spawningPositions;
    public int totalPlaces;
    public GameObject[] prefabs;
    public List<int> AllPlayerPrefs = new List<int>();
    public string currentName;
    public bool isChild;
    public int frogCount;
    private GameObject gb, parent;
    /// <summary>
    /// Nothing here sets this back to true, so only the first LevelComplete call adds to the count.
    /// </summary>
    private bool isOnce = true;
    private int Rand;
    public List<int> temp = new List<int>();

    private void Awake()
    {
        instance = this;
    }
    public void Init()
    {
        parent = new GameObject("Population");
        totalPlaces = spawningPositions.childCount;
        frogCount = 0;
        AllPlayerPrefs.Clear();
        int a = 0;
        for (int i = 0; i < prefabs.Length; i++)
        {
            AllPlayerPrefs.Add(PlayerPrefs.GetInt(prefabs[i].name));
            frogCount += PlayerPrefs.GetInt(prefabs[i].name);
        }
        // For example, counts 3 and 4 with 5 points give 5 indices: the first prefab spawns 3 and
        // the second spawns only 2.
        UniqueNumbers(Mathf.Min(frogCount, totalPlaces));
        for (int i = 0; i < AllPlayerPrefs.Count; i++)
        {
            if (AllPlayerPrefs[i] > 0)
            {
                for (int j = 0; j < AllPlayerPrefs[i] && a < temp.Count; j++)
                {
                    gb = Instantiate(prefabs[i],spawningPositions.GetChild(temp[a++]).position,Quaternion.Euler(0f,180f,0f),parent.transform);
                    gb.SetActive(true);
                }
                
            }
        }
    }
    public void LevelComplete(string namePlayer)
    {
        if (isOnce)
        {
            isOnce = false;
            // A child level adds 2 to the count under currentName, and any other level adds 1.
            if (isChild)
            {
                PlayerPrefs.SetInt(currentName, PlayerPrefs.GetInt(currentName) + 2);
            }
            else
            {
                PlayerPrefs.SetInt(currentName, PlayerPrefs.GetInt(currentName) + 1);
            }
        }
    }
    private void UniqueNumbers(int length)
    {
        temp.Clear();
        for (int i = 0; i < length; i++)
        {
            // Redraws until the value is new, so temp ends as a random order of 0 to length-1.
            Rand = Random.Range(0, length);
            while (temp.Contains(Rand))
            {
                Rand = Random.Range(0, length);
            }
            temp.Add(Rand);
        }
    }
}
