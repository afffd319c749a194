// Stand-in for EZ Camera Shake (an asset): shakes its camera's local pose, fading in and out.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;
        internal float magnitude, roughness, fadeIn, fadeOut, age;
    }

    public class CameraShaker : MonoBehaviour
    {
        List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 restPosition, restAngles;

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime, bool a, bool b)
        {
            if (shakes.Count == 0)
            {
                restPosition = transform.localPosition;
                restAngles = transform.localEulerAngles;
            }
            // Influences start at zero here, so a shake moves nothing until they are set; the
            // asset's ShakeOnce gives them its default position and rotation influences.
            CameraShakeInstance shake = new CameraShakeInstance { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime };
            shakes.Add(shake);
            return shake;
        }

        void Update()
        {
            if (shakes.Count == 0)
                return;
            Vector3 position = Vector3.zero, angles = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes.ToArray())
            {
                shake.age += Time.deltaTime;
                float strength = shake.age < shake.fadeIn ? shake.age / shake.fadeIn : 1 - (shake.age - shake.fadeIn) / shake.fadeOut;
                if (strength <= 0)
                {
                    shakes.Remove(shake);
                    continue;
                }
                float wave = Mathf.Sin(shake.age * shake.roughness * 20) * shake.magnitude * strength;
                position += shake.PositionInfluence * wave;
                angles += shake.RotationInfluence * wave;
            }
            transform.localPosition = restPosition + position;
            transform.localEulerAngles = restAngles + angles;
        }
    }
}
