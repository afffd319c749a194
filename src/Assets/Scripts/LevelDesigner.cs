/*
 * Builds each level's leaf platforms at runtime under a new "All Leafs" object, using the
 * LevelMode entry for the current stage. Init picks that entry and runs one Load_ method by its
 * type, then passes the spawned leaf count to LevelManager as the target. Each loader spawns
 * prefabs, staggers their rise-in tweens and particles through LeafCominIn, and places gems.
 * Several loaders first fill list with random leaf indices, which delayed animation coroutines
 * read later. Fields such as offsetZ, delay and the child containers carry layout state between
 * these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelDesigner : MonoBehaviour
{
    public static LevelDesigner instance;
    [Tooltip("Number of Leafs in Level")]
    public int numberOfleaf;
    [Tooltip("When Starting the game ,Test Mode will ignore the 'Test Mode Level Number' and will starts the level selected in '_SCENES/_SCRIPT/TestMOde' in editor mode. Keep in off if you want to start from Level one")]
    public bool testLevel;
    [Tooltip("Specify level Id that you want to start with testMode")]
    public int lvlNo;
    /// <summary>
    /// Init indexes this array by stage modulo its length, so stages cycle through the entries;
    /// with 4 entries, stage 5 uses entry 1.
    /// </summary>
    public LevelMode[] levelModes;
    public enum LevelType
    {
        easy,
        medium,
        child,
        boss,
        bonus,
        hardest
    }
    [System.Serializable]
    public struct LevelMode
    {
        [Tooltip("Select LevelType")]
        public LevelType levelType;
        [Tooltip("Randomize leafs Type")]
        public bool randomleafs;
        /// <summary>
        /// Used as a prefab index. With randomleafs off, every leaf uses prefab[noOfLeafs]; with it
        /// on, each leaf draws an index from 0 to noOfLeafs inclusive. So prefab and comeParticles
        /// need at least noOfLeafs + 1 entries.
        /// </summary>
        [Tooltip("Number of leaf Types")]
        public int noOfLeafs;

        /// <summary>
        /// Count of distinct leafs that UniqueNumbers picks for side-to-side tweening; it must not
        /// exceed numberOfleaf.
        /// </summary>
        [Tooltip("Number of Animated leafs")]
        public int animatedLeafsNumber;

        /// <summary>
        /// Index of the leaf that gets the follower. Load_Child also moves the two leafs on each
        /// side of it, so the value must be between 2 and the leaf count minus 3. PowerUp acts only
        /// when this is above 0.
        /// </summary>
        [Tooltip("Specify Child Location")]
        public int childLocation;
        /// <summary>
        /// The gem goes between leafs gemLocation - 1 and gemLocation; PlaceGem does nothing for 0
        /// or for values at or above the leaf count.
        /// </summary>
        [Tooltip("Specify Gem Location")]
        public int gemLocation;
    }

    public GameObject[] prefab;
    public GameObject[] comeParticles;

    [Tooltip("Gem target leaf Prefab")]
    public GameObject gemPrefab;

    public Transform bonusLevelSpawningLocation;

    [Space(15)]
    public float minX;
    public float maxX;
    public float minZ;
    public float maxZ;
    public float startZ;
    /// <summary>
    /// Running z position of the next leaf, advanced by a random gap after each spawn.
    /// </summary>
    float offsetZ;
    float X;
    float Z;
    /// <summary>
    /// Start delay for rise-in tweens; LeafCominIn grows it and holds it at 1.5 seconds.
    /// </summary>
    float delay;

    public GameObject allleafs;

    int animatedLeafs;

    GameObject preChildContainer;
    GameObject childContainer;
    GameObject nextChildContainer;

    public int levelNo;

    /// <summary>
    /// Number of come-in particle bursts so far in this level; only the first seven play a sound.
    /// Init resets it.
    /// </summary>
    int count = 0;
    private void Awake()
    {
        LevelDesigner.instance = this;
    }

    /// <summary>
    /// Leaf indices picked by UniqueNumbers; the animation coroutines read its first animatedLeafs
    /// entries.
    /// </summary>
    List<int> list = new List<int>();

    public void Init()
    {
        allleafs = new GameObject("All Leafs");

        count = 0;

        // In test mode lvlNo is used as given, not wrapped, so it must be a valid index into
        // levelModes.
        if (testLevel)
            levelNo = lvlNo;
        else
            levelNo = LevelManager.instance.stageNo % levelModes.Length;

        // The hardest type has no branch here, so no leafs are spawned and TotalTarget becomes 0.
        if (levelModes[levelNo].levelType == LevelType.easy)
            Load_Easy();
        else if (levelModes[levelNo].levelType == LevelType.medium)
            Load_Medium();
        else if (levelModes[levelNo].levelType == LevelType.child)
        {
            Load_Child();
            PopulationController.instance.isChild = true;

        }
        else if (levelModes[levelNo].levelType == LevelType.boss)
        {
            Load_Hard();
            GameManager.instance.isBossLevel = true;

        }
        else if (levelModes[levelNo].levelType == LevelType.bonus)
        {
            Load_Bonus();
            GameManager.instance.isBonusLevel = true;

        }



        // Gems are never direct children of this container, so this counts only the spawned leafs.
        LevelManager.instance.TotalTarget = allleafs.transform.childCount;
    }

    void Load_Easy()
    {
        int firstItem = levelModes[levelNo].noOfLeafs;

        offsetZ = startZ;
        // Each leaf moves forward in z by a random gap between minZ and maxZ. After the
        // second-to-last leaf, offsetZ is reset to 22.5, so the last leaf always sits at z 22.5;
        // with 10 leafs, that is the leaf at index 9.
        for (int i = 0; i < numberOfleaf; i++)
        {
            X = Random.Range(minX, maxX);
            Z = Random.Range(minZ, maxZ);
            if (levelModes[levelNo].randomleafs)
                firstItem = Random.Range(0, levelModes[levelNo].noOfLeafs + 1);


            GameObject go = Instantiate(prefab[firstItem], new Vector3(X, 0, offsetZ), Quaternion.identity, allleafs.transform);
            // Only the inner "realLeaf" gets a random yaw, so the parent keeps identity rotation.
            go.transform.Find("realLeaf").eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);

            // Only the first seven leafs rise in with particles; later ones appear in place.
            if (i < 7)
            {
                LeafCominIn(firstItem, go);
            }

            offsetZ += Z;
            if (i == numberOfleaf - 2)
                offsetZ = 15 + 7.5f;
        }
        PlaceGem();
    }
    void Load_Medium()
    {
        int firstItem = levelModes[levelNo].noOfLeafs;

        animatedLeafs = levelModes[levelNo].animatedLeafsNumber;

        // Fills list before spawning; the coroutines read it 2.2 seconds later, once every leaf
        // exists.
        UniqueNumbers(animatedLeafs);

        offsetZ = startZ;
        for (int i = 0; i < numberOfleaf; i++)
        {
            X = Random.Range(minX, maxX);
            Z = Random.Range(minZ, maxZ);
            if (levelModes[levelNo].randomleafs)
                firstItem = Random.Range(0, levelModes[levelNo].noOfLeafs + 1);


            GameObject go = Instantiate(prefab[firstItem], new Vector3(X, 0, offsetZ), Quaternion.identity, allleafs.transform);
            go.transform.Find("realLeaf").eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);

            if (i < 7)
            {
                LeafCominIn(firstItem, go);
            }

            offsetZ += Z;
            if (i == numberOfleaf - 2)
                offsetZ = 15 + 7.5f;

            // Started once per loop pass, so numberOfleaf coroutines each tween all chosen leafs
            // after the same wait.
            StartCoroutine(ApplyAnimations(2.2f));

        }
        PlaceGem();
    }
    void Load_Child()
    {
        int firstItem = levelModes[levelNo].noOfLeafs;

        animatedLeafs = levelModes[levelNo].animatedLeafsNumber;

        UniqueNumbers(animatedLeafs);


        offsetZ = startZ;
        for (int i = 0; i < numberOfleaf; i++)
        {
            X = Random.Range(minX, maxX);
            Z = Random.Range(minZ, maxZ);
            if (levelModes[levelNo].randomleafs)
                firstItem = Random.Range(0, levelModes[levelNo].noOfLeafs + 1);


            GameObject go = Instantiate(prefab[firstItem], new Vector3(X, 0, offsetZ), Quaternion.identity, allleafs.transform);
            go.transform.Find("realLeaf").eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);

            if (i < 7)
            {
                LeafCominIn(firstItem, go);
            }

            offsetZ += Z;
            if (i == numberOfleaf - 2)
                offsetZ = 15 + 7.5f;
        }

        // The child leaf and its two direct neighbours are lined up at x 0, 4 units apart, around
        // the child's z. For example, childLocation 5 uses leafs 4, 5 and 6, centred on leaf 5.
        preChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation - 1).gameObject;
        childContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation).gameObject;
        nextChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation + 1).gameObject;

        childContainer.transform.Find("realLeaf/Follower").gameObject.SetActive(true);

        preChildContainer.transform.position = new Vector3(0, preChildContainer.transform.position.y, childContainer.transform.position.z - 4);
        childContainer.transform.position = new Vector3(0, childContainer.transform.position.y, childContainer.transform.position.z);
        nextChildContainer.transform.position = new Vector3(0, nextChildContainer.transform.position.y, childContainer.transform.position.z + 4);


        // Each of the three gets a trigger copy of its box collider on a new object, and its own
        // collider is removed.
        CreateObjectForMovingObjects(preChildContainer, "rotator0");
        CreateObjectForMovingObjects(childContainer, "rotator1");
        CreateObjectForMovingObjects(nextChildContainer, "rotator2");



        // The two neighbours orbit the child leaf through AroundRotate.
        preChildContainer.AddComponent<AroundRotate>().origin = childContainer.transform;
        nextChildContainer.AddComponent<AroundRotate>().origin = childContainer.transform;

        preChildContainer.name += "rotator";
        childContainer.name += "rotator";
        nextChildContainer.name += "rotator";



        // Leafs two places away are moved to 8 units before and after the child's z.
        preChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation - 2).gameObject;
        nextChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation + 2).gameObject;

        preChildContainer.transform.position = new Vector3(preChildContainer.transform.position.x, preChildContainer.transform.position.y, childContainer.transform.position.z - 8);
        nextChildContainer.transform.position = new Vector3(preChildContainer.transform.position.x, nextChildContainer.transform.position.y, childContainer.transform.position.z + 8);

        PlaceGem();
    }

    void Load_Hard()
    {
        int firstItem = levelModes[levelNo].noOfLeafs;

        animatedLeafs = levelModes[levelNo].animatedLeafsNumber;


        UniqueNumbers(animatedLeafs);



        offsetZ = startZ;
        // X starts at maxX and is negated before each spawn, so leafs alternate sides starting at
        // -maxX; maxX 2 gives x -2, 2, -2 and so on.
        X = maxX;
        for (int i = 0; i < numberOfleaf; i++)
        {
            X *= -1;
            Z = Random.Range(minZ, maxZ);
            if (levelModes[levelNo].randomleafs)
                firstItem = Random.Range(0, levelModes[levelNo].noOfLeafs + 1);


            GameObject go = Instantiate(prefab[firstItem], new Vector3(X, 0, offsetZ), Quaternion.identity, allleafs.transform);
            go.transform.Find("realLeaf").eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);

            if (i < 7)
            {
                LeafCominIn(firstItem, go);
            }

            offsetZ += Z;
            if (i == numberOfleaf - 2)
                offsetZ = 15 + 7.5f;

            StartCoroutine(ApplyAnimationsHard(2.2f));

        }

        PlaceGem();
    }

    void Load_Bonus()
    {
        int firstItem = levelModes[levelNo].noOfLeafs;

        animatedLeafs = levelModes[levelNo].animatedLeafsNumber;

        UniqueNumbers(animatedLeafs);

        offsetZ = startZ;

        X = maxX;
        // The bonus layout always has six leafs, one at each of the first six children of
        // bonusLevelSpawningLocation, so it needs at least six children.
        for (int i = 0; i < 6; i++)
        {
            if (levelModes[levelNo].randomleafs)
                firstItem = Random.Range(0, levelModes[levelNo].noOfLeafs + 1);


            GameObject go = Instantiate(prefab[firstItem], bonusLevelSpawningLocation.GetChild(i).position, Quaternion.identity, allleafs.transform);
            go.transform.Find("realLeaf").eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
            LeafCominIn(firstItem, go);

            offsetZ += Z;
        }
        PlaceGemForBonus();

        // Starts the orbit 2 seconds after spawning.
        Invoke("BonusLeafRotate", 2);
    }

    /// <summary>
    /// Puts the child's neighbours back in a line at x 0, 4 units before and after childContainer,
    /// the same placement Load_Child made. Only Load_Child assigns childContainer, so this depends
    /// on that loader having run.
    /// </summary>
    public void PowerUp()
    {
        if (levelModes[levelNo].childLocation > 0)
        {
            preChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation - 1).gameObject;
            nextChildContainer = allleafs.transform.GetChild(levelModes[levelNo].childLocation + 1).gameObject;

            preChildContainer.transform.position = new Vector3(0, preChildContainer.transform.position.y, childContainer.transform.position.z - 4);
            childContainer.transform.position = new Vector3(0, childContainer.transform.position.y, childContainer.transform.position.z);
            nextChildContainer.transform.position = new Vector3(0, nextChildContainer.transform.position.y, childContainer.transform.position.z + 4);
        }
    }
    void PlaceGem()
    {
        // The bounds check keeps both i - 1 and i valid child indices.
        if (levelModes[levelNo].gemLocation > 0 && levelModes[levelNo].gemLocation < allleafs.transform.childCount)
        {
            for (int i = 0; i < allleafs.transform.childCount; i++)
            {
                if (i == levelModes[levelNo].gemLocation)
                {
                    // For example, leafs at z 10 and 16 put the gem at z 13, height 3. The gem is
                    // not parented to any leaf.
                    Vector3 dis = Vector3.Lerp(allleafs.transform.GetChild(i - 1).position, allleafs.transform.GetChild(i).position, 0.5f);
                    dis = new Vector3(dis.x, 3, dis.z);
                    Instantiate(gemPrefab, dis, Quaternion.Euler(-90, 0, 0));
                }
            }
        }
    }
    /// <summary>
    /// Puts a gem 2 units above every leaf, sets its sphere collider radius to 2, and parents it to
    /// that leaf so it moves with the leaf.
    /// </summary>
    void PlaceGemForBonus()
    {
        for (int i = 0; i < allleafs.transform.childCount; i++)
        {
            Vector3 dis = allleafs.transform.GetChild(i).transform.position;
            dis = new Vector3(dis.x, 2, dis.z);
            GameObject gem = Instantiate(gemPrefab, dis, Quaternion.Euler(-90, 0, 0));
            gem.GetComponent<SphereCollider>().radius = 2;
            gem.transform.parent = allleafs.transform.GetChild(i);
            gem.transform.localPosition = new Vector3(0, 2, 0);
        }
    }
    public void BonusLeafRotate()
    {
        for (int i = 0; i < allleafs.transform.childCount; i++)
        {
            // Every leaf orbits the first child of the ball launcher's stand.
            allleafs.transform.GetChild(i).gameObject.AddComponent<AroundRotate>().origin = BallLauncher.instance.stand.GetChild(0).transform;
        }
    }

    IEnumerator ApplyAnimations(float wait)
    {
        yield return new WaitForSeconds(wait);

        for (int i = 0; i < animatedLeafs; i++)
        {
            GameObject go = allleafs.transform.GetChild(list[i]).gameObject;
            go = go.transform.Find("realLeaf").gameObject;

            // Each chosen leaf's inner "realLeaf" swings in world x between its own x and its
            // mirror, for example 1.5 to -1.5. It loops, taking 4 to 6 seconds per sweep.
            iTween.MoveTo(go.transform.gameObject, iTween.Hash("x", -go.transform.position.x, "EaseType", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong, "time", Random.Range(4f, 6f)));
        }
    }
    IEnumerator ApplyAnimationsHard(float wait)
    {
        yield return new WaitForSeconds(wait);

        for (int i = 0; i < animatedLeafs; i++)
        {
            GameObject go = allleafs.transform.GetChild(list[i]).gameObject;
            go = go.transform.Find("realLeaf").gameObject;

            // Same as ApplyAnimations, but with a fixed 3-second sweep.
            iTween.MoveTo(go.transform.gameObject, iTween.Hash("x", -go.transform.position.x, "EaseType", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong, "time", 3));
        }
    }


    /// <summary>
    /// Makes a new object named n with gb's tag, 1 unit above gb, carrying a trigger BoxCollider
    /// with gb's collider centre and size, then destroys gb's collider. gb must have a BoxCollider.
    /// The new object is not parented, so it does not follow gb when gb moves.
    /// </summary>
    void CreateObjectForMovingObjects(GameObject gb, string n)
    {
        GameObject gc = new GameObject(n);
        gc.tag = gb.tag;
        gc.transform.position = gb.transform.position + new Vector3(0, 1, 0);
        gc.AddComponent<BoxCollider>();
        gc.GetComponent<BoxCollider>().center = gb.GetComponent<BoxCollider>().center;
        gc.GetComponent<BoxCollider>().size = gb.GetComponent<BoxCollider>().size;
        gc.GetComponent<BoxCollider>().isTrigger = true;

        Destroy(gb.GetComponent<BoxCollider>());
    }

    /// <summary>
    /// Drops the leaf to local y -1 and springs it back to 0 after the current delay, then
    /// schedules its particles 0.5 seconds after that. delay grows by 0.2 per call, so successive
    /// leafs use 0, 0.2, 0.4 up to 1.4, and every later one uses 1.5.
    /// </summary>
    void LeafCominIn(int index, GameObject gb)
    {
        Vector3 v = gb.transform.localPosition;
        v.y = -1;
        gb.transform.localPosition = v;

        iTween.MoveTo(gb.transform.gameObject, iTween.Hash("y", 0, "EaseType", iTween.EaseType.spring, "delay", delay, "time", 1));

        v = gb.transform.position;
        // Particles spawn at ground level y 0 under the leaf, not at its lowered position.
        StartCoroutine(StartLeafsParticleDelay(index, gb.transform, new Vector3(v.x, 0, v.z), delay + 0.5f));
        delay += 0.2f;
        if (delay > 1.5f)
            delay = 1.5f;
    }

    /// <summary>
    /// Plays the leaf's "Ring" particle system and spawns a one-off comeParticles effect for its
    /// prefab index, destroyed after 1.5 seconds.
    /// </summary>
    IEnumerator StartLeafsParticleDelay(int index, Transform gb, Vector3 pos, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        gb.Find("realLeaf/Ring").GetComponent<ParticleSystem>().Play();
        Destroy(Instantiate(comeParticles[index], pos, Quaternion.identity), 1.5f);
        if (count < 7)
            AudioManager.instance.Sound_gamePlay(13);
        count++;
    }
    /// <summary>
    /// Appends length distinct random leaf indices from 0 to numberOfleaf - 1, redrawing any
    /// repeat. list is not cleared here, so indices already in it are avoided too. If length
    /// exceeds the free indices, the redraw loop never ends.
    /// </summary>
    void UniqueNumbers(int length)
    {
        for (int i = 0; i < length; i++)
        {
            int x = Random.Range(0, numberOfleaf);
            while (list.Contains(x))
            {
                x = Random.Range(0, numberOfleaf);
            }
            list.Add(x);
        }
    }


}
