using UnityEngine;
using System.Timers;

#if UNITY_ANDROID
using NativeDialogModes;
#endif


#if UNITY_IOS || UNITY_ANDROID
#pragma warning disable 618
#pragma warning disable 612

public enum UniRateMarketType {
    GooglePlay, AmazonAppstore
	}

#pragma warning restore 618
#pragma warning restore 612
#endif
