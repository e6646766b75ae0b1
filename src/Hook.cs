/*
 * Ad kind and video-response enums plus two delegate types for ad callbacks.
 */
using UnityEngine;

public enum Ad_Type{Banner,Interstitial,Rewarded,Undefined};

public delegate bool GetNoAds_Handler();
public delegate void GenericHandler();
public enum AdVideoBehaviourResponse{None,Preload,Show};
