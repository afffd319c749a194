using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ComponentTests
{
    [Fact]
    public void TileManagerSpawnsItsTilesAndTargetTile()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject tile = new GameObject("tile");
        tile.transform.parent = prefabs.transform;
        GameObject target = new GameObject("target");
        target.transform.parent = prefabs.transform;
        GameObject road = new GameObject("Road");
        road.SetActive(false);
        TileManager manager = road.AddComponent<TileManager>();
        manager.tilePrefabs = new GameObject[] { tile };
        manager.targetTile = target;
        road.SetActive(true);

        Assert.Equal(6, road.transform.childCount);
        Assert.Equal("tile(Clone)", road.transform.GetChild(0).name);
        Assert.Equal(155f, road.transform.GetChild(1).position.z);
        Assert.Equal("target(Clone)", road.transform.GetChild(5).name);
        Assert.Equal(25f, road.transform.GetChild(5).position.z);
    }
}
