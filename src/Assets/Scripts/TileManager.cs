/*
 * Lays out track tiles end to end along z when this object wakes, parenting each tile to this
 * object; this requires an object tagged Player. Each spawn places a tile at spawnZ and then
 * advances spawnZ by tileLength.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MonoBehaviour {

	public GameObject[] tilePrefabs;
	public GameObject targetTile;
	private Transform playerTransform;
	private int lastPrefabIndex = 0;
	private List<GameObject> activeTiles;
	public float spawnZ = -10f;
	public float tileLength = 165f;

	public int amntOfTilesOnScreen = 5;
	public float safeZone = 316f;

	void Awake()
	{
		    activeTiles = new List<GameObject>();
            playerTransform = GameObject.FindGameObjectWithTag("Player").transform;


			for(int i = 0; i < amntOfTilesOnScreen; i++)
			{
				// The first two tiles always use prefab 0; with the defaults, the five tiles sit
				// at z -10, 155, 320, 485 and 650, leaving spawnZ at 815.
				if(i < 2)
					SpawnTile(0);
				else
					SpawnTile();
			}

			// Placed 5 × amntOfTilesOnScreen units ahead of this object, not at spawnZ: 25 units
			// with the default count.
			GameObject obj = Instantiate(targetTile, transform.position + new Vector3(0,0,amntOfTilesOnScreen) * 5f, Quaternion.identity);
			obj.transform.SetParent(this.transform);
	}
	// Update is called once per frame
	void Update () 
	{
		if((playerTransform.position.z  - safeZone) > (spawnZ - amntOfTilesOnScreen * tileLength))
		{
		}
	}
	private void SpawnTile(int prefabIndex = -1)
    {
        GameObject go;
        if (prefabIndex == -1)
            go = Instantiate(tilePrefabs[RandomPrefabIndex()]);
        else
            go = Instantiate(tilePrefabs[prefabIndex]);

		go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeTiles.Add(go);
    }

    private void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    private int RandomPrefabIndex()
    {
        if (tilePrefabs.Length <= 1)
            return 0;
 
        // lastPrefabIndex starts at 0 and fixed spawns never update it, so the first random tile
        // is never prefab 0; the loop ends because there are at least two prefabs.
        int randomIndex = lastPrefabIndex;
        while(randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }
}
