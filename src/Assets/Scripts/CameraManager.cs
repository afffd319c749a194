/*
 * Singleton giving shake access to the main, UI and selection cameras, plus a bonus-level follow
 * distance set during startup.
 */
using EZCameraShake;
using UnityEngine;
using UnityStandardAssets.Utility;

public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    public Camera mainCamera;
    public Camera uiCamera;
    public Camera selectionCamera;

    private CameraShaker shaker;

    void Awake()
    {
        instance = this;

    }

    public void Init()
    {
        if (GameManager.instance.isBonusLevel)
        {
            mainCamera.transform.parent.GetComponent<SmoothFollow>().distance = 13;
        }
    }

    public enum CameraType
    { main, ui, selection  }

    public void CameraShakeMethod(CameraType type, float magnitude, float roughness, float fadeIn, float fadeOut, Vector3 pos, Vector3 rot)
    {
        // shaker keeps the last chosen camera's component between calls; each case needs a
        // CameraShaker on that camera.
        switch (type)
        {
            case CameraType.main:
                shaker = mainCamera.GetComponent<CameraShaker>();
                break;

            case CameraType.ui:
                shaker = uiCamera.GetComponent<CameraShaker>();
                break;

            case CameraType.selection:
                shaker = selectionCamera.GetComponent<CameraShaker>();
                break;
        }

        // The local variable hides the static instance field here; influences are applied to the
        // shake after it starts.
        CameraShakeInstance instance = shaker.ShakeOnce(magnitude, roughness, fadeIn, fadeOut, true, true);
        instance.PositionInfluence = pos;
        instance.RotationInfluence = rot;
    }
}
