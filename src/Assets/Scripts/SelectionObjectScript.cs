/*
 * Shows an unlockable selectable item whose lock state and ad count are stored in PlayerPrefs
 * under the GameObject name plus "isLock" or "adWatched". Start unlocks the "Player0" key, caches
 * the renderer and its real material, and then Init shows the shadow material while the item is
 * locked. The item unlocks when AdWatched reaches howManyAdsToUnlock or when PricePaid is called.
 * Both ways set isLock to 1, enable "poof2", play sound 5 and restore the real material.
 */
using UnityEngine;

public class SelectionObjectScript : MonoBehaviour {

    public int lockStatus;
    public enum SelectionType { gems, videoAds };
    public SelectionType selectionType;
    public int priceToUnlock;
    public int howManyAdsToUnlock;
    public int adsWatched;

    [Header("Custom Logic")]
    public Animator animator;
    public SkinnedMeshRenderer skinnedMeshRenderer;
    public Material shadow_Material, real_Material;
    /// <summary>
    /// After these keys are deleted the item reads as locked with zero ads; "Player0" is unlocked
    /// again on the next Start.
    /// </summary>
    public void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteKey(gameObject.name + "isLock");
        PlayerPrefs.DeleteKey(gameObject.name + "adWatched");
    }
    private void Start()
    {
        // An unset threshold of 0 falls back to 4 ads.
        if (howManyAdsToUnlock == 0)
            howManyAdsToUnlock = 4;
        // Every instance writes this key on Start, so "Player0" is unlocked whichever object runs
        // first.
        PlayerPrefs.SetInt("Player0isLock",1);
        skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        animator = GetComponentInChildren<Animator>();
        // Captured before Init can replace the material with the shadow one.
        real_Material = skinnedMeshRenderer.material;
        Init();
    }
    void Init()
    {
        // A missing key reads as 0, which means locked.
        lockStatus = PlayerPrefs.GetInt(gameObject.name + "isLock");
        if (lockStatus == 0)
        {
            if (selectionType == SelectionType.gems)
            {

            }
            else if (selectionType == SelectionType.videoAds)
            {
                adsWatched = PlayerPrefs.GetInt(gameObject.name + "adWatched");
            }
            skinnedMeshRenderer.material = shadow_Material;
        }
        else
        {
            if (selectionType == SelectionType.gems)
            {
           
            }
            else if (selectionType == SelectionType.videoAds)
            {
                
            }
            skinnedMeshRenderer.material = real_Material;
        }
    }
    public void AdWatched()
    {
        adsWatched++;
        PlayerPrefs.SetInt(gameObject.name + "adWatched",adsWatched);
        adsWatched = PlayerPrefs.GetInt(gameObject.name + "adWatched");
        // With a threshold of 4, the fourth call unlocks the item.
        if (adsWatched >= howManyAdsToUnlock)
        {

            Unlocked_Ads();
        }
    }
    public void PricePaid()
    {
        Unlocked_Gems();
    }
    void Unlocked_Ads()
    {
        adsWatched = 4;
        PlayerPrefs.SetInt(gameObject.name+"isLock", 1);
        PlayerPrefs.SetInt(gameObject.name + "adWatched", adsWatched);
        adsWatched = PlayerPrefs.GetInt(gameObject.name + "adWatched");
        lockStatus = PlayerPrefs.GetInt(gameObject.name + "isLock");
        transform.Find("poof2").gameObject.SetActive(true);
        AudioManager.instance.Sound_gamePlay(5);
        skinnedMeshRenderer.material = real_Material;
    }
    void Unlocked_Gems()
    {
        PlayerPrefs.SetInt(gameObject.name + "isLock", 1);
        lockStatus = PlayerPrefs.GetInt(gameObject.name + "isLock");
        transform.Find("poof2").gameObject.SetActive(true);
        AudioManager.instance.Sound_gamePlay(5);
        skinnedMeshRenderer.material = real_Material;
    }
    public int GetSelectableObjectNumber()
    {
        // Parses the name's last character, so "Player3" gives 3; only one digit is read, and a
        // non-digit name throws FormatException.
        return int.Parse(string.Empty + gameObject.name[gameObject.name.Length - 1]);
    }
}
