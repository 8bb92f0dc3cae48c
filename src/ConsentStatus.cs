/*
 * Lists three consent states: personalized, non-personalized or unknown.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;



public enum ConsentStatus
{
	PERSONALIZED,
	NON_PERSONALIZED,
	UNKNOWN
}
