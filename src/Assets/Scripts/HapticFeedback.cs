using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public enum UIFeedbackType
{ ImpactLight, ImpactMedium, ImpactHeavy, Selection, Success, Warning, Error };


public class HapticFeedback 
{
#if UNITY_IOS
           
        [DllImport ("__Internal")]
		private static extern void ImpactFeedback_Light();
		
		[DllImport ("__Internal")]
		private static extern void ImpactFeedback_Medium();

		[DllImport ("__Internal")]
		private static extern void ImpactFeedback_Heavy();

		[DllImport ("__Internal")]
		private static extern void SelectionFeedback();
		
		[DllImport ("__Internal")]
		private static extern void SuccessFeedback();

		[DllImport ("__Internal")]
		private static extern void WarningFeedback();
				
		[DllImport ("__Internal")]
		private static extern void ErrorFeedback();
#endif

#if UNITY_IOS

    public static void Generate(UIFeedbackType type)
	{
		switch (type)
		{
			case UIFeedbackType.ImpactLight:
				ImpactFeedback_Light();
				break;
				
			case UIFeedbackType.ImpactMedium:
				ImpactFeedback_Medium();
				break;
				
			case UIFeedbackType.ImpactHeavy:
				ImpactFeedback_Heavy();
				break;
				
			case UIFeedbackType.Selection:
				SelectionFeedback();
				break;
				
			case UIFeedbackType.Success:
				SuccessFeedback();
				break;
				
			case UIFeedbackType.Warning:
				WarningFeedback();
				break;
				
			case UIFeedbackType.Error:
				ErrorFeedback();
				break;
				
			default:
				SelectionFeedback();
				break;
		}
	}
#else
    public static void Generate(UIFeedbackType type)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
		
		var vibrator = new AndroidJavaClass("android.os.Vibrator");
		vibrator.Call("vibrate", 25);
		
#endif
    }
#endif
}
