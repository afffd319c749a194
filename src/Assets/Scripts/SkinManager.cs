/*
 * Colours the shared water material by setting four shader colours from a palette chosen as the
 * stage number modulo the palette length. For example, with 5 entries stage 7 uses entry 2. With
 * testLevel set, Update reapplies lvl every frame so the palette can be tweaked live. A power-up
 * randomises all four colours, and PowerUpEnd goes back to the stage's palette entry.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public static SkinManager instance;
    [System.Serializable]
    public struct WaterColorType
    {
        public Color color0,color1,color2,fresnelColor;
    }
    public WaterColorType[] waterColorTypes;
    public bool testLevel;
    public int lvl;
    public Material waterMaterial;
    private void Awake()
    {
        instance = this;
    }
    public void Init()
    {
        if (testLevel)
        {
            // In test mode lvl comes from the inspector and must be a valid index into
            // waterColorTypes.
            SetWaterColor(lvl);
        }
        else
        {
            lvl = LevelManager.instance.stageNo % waterColorTypes.Length;
            SetWaterColor(lvl);
        }
    }
    private void Update()
    {
        if (testLevel)
        {
            SetWaterColor(lvl);
        }
    }
    /// <summary>
    /// no must lie within waterColorTypes; the names match the water shader's colour properties.
    /// </summary>
    void SetWaterColor(int no)
    {
        waterMaterial.SetColor("_Color0", waterColorTypes[no].color0);
        waterMaterial.SetColor("_Color1", waterColorTypes[no].color1);
        waterMaterial.SetColor("_Color2", waterColorTypes[no].color2);
        waterMaterial.SetColor("_FresnelColor", waterColorTypes[no].fresnelColor);
    }
    /// <summary>
    /// Each of the four colours is drawn independently, and PlayerMovement calls this again on
    /// every power-up landing, so the water changes colour each time.
    /// </summary>
    public void PowerUpStart()
    {
        //water
        Color color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        waterMaterial.SetColor("_Color0", color);
        color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        waterMaterial.SetColor("_Color1", color);
        color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        waterMaterial.SetColor("_Color2", color);
        color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        waterMaterial.SetColor("_FresnelColor", color);
        
    }
    public void PowerUpEnd()
    {
        lvl = LevelManager.instance.stageNo % waterColorTypes.Length;
        SetWaterColor(lvl);
    }
}
