/*
 * Holds per-stage state for the active level: the saved stage number, the chosen frog, the
 * crocodile and water objects, and leaf progress toward TotalTarget. Init must run before anything
 * uses currentFrog or attackParticle.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public GameObject AllFrogs;

    public GameObject currentFrog;

    [HideInInspector]
    public int stageNo;
    [HideInInspector]
    public int leafCount;
    [HideInInspector]
    public int TotalTarget;

    public GameObject croco_Rotate;
    public GameObject croco_Attack;

    public GameObject water;

    public Transform followerJumpTarget;

    [HideInInspector]
    public GameObject attackParticle;

    private void Awake()
    {
        LevelManager.instance = this;
    }


    public void Init()
    {

        // A missing key reads as 0, so a fresh save starts at stage 0.
        stageNo = PlayerPrefs.GetInt("stageNo");

        currentFrog = AllFrogs.transform.GetChild(GameManager.instance.currentFrogNumber).gameObject;
        Camera.main.transform.parent.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = currentFrog.transform;
        currentFrog.SetActive(true);


        LoadAttackParticle();
        if (GameManager.instance.isBonusLevel)
            TotalTarget = 6;
    }

    void LoadAttackParticle()
    {
        // Cycles particle prefabs by water colour count; stage 7 with 3 colours loads
        // attackParticle1.
        attackParticle = Resources.Load("_AttackParticles/attackParticle" + stageNo % SkinManager.instance.waterColorTypes.Length) as GameObject;
    }
    public void LevelComplete()
    {
        // Saves the next stage without changing stageNo in memory.
        PlayerPrefs.SetInt("stageNo", stageNo + 1);
    }

    public void LeafUpdate(int leaf)
    {
        leafCount += leaf;
        // Progress as a fraction; 3 of 12 leafs gives 0.25.
        UiManager.instance.LeafUpdate((float)leafCount / TotalTarget);
    }

    public void CrocodileAttack(Vector3 pos)
    {
        croco_Rotate.SetActive(false);
        // Keeps the attack crocodile's own height and places it 1.3 units behind pos in z.
        croco_Attack.transform.position = new Vector3(pos.x, croco_Attack.transform.position.y, pos.z - 1.3f);
        croco_Attack.SetActive(true);

    }

    public void WaterPositionUpdate()
    {
        if (!GameManager.instance.isBonusLevel)
            water.transform.position += new Vector3(0, 0, 2.5f);
    }

    public void Revive()
    {
        croco_Attack.SetActive(false);
        croco_Rotate.SetActive(true);
    }
}
