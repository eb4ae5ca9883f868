/*
 * Static pass-throughs that send session, event, page-view and error calls to FlurryAndroid, so
 * callers such as FlurryPostMsg never call it directly. Overloads without isTimed send untimed
 * events.
 */
using System.Collections.Generic;
using UnityEngine;
	public class MyFlurry : MonoBehaviour
	{
		private void Start()
		{
		}
		private void Update()
		{
		}
		public static void startSession(string apiKey)
		{
			// All three flags after the key are passed as false.
			FlurryAndroid.onStartSession(apiKey, false, false, false);
		}
		public static void logEvent(string eventName)
		{
			FlurryAndroid.logEvent(eventName, false);
		}
		public static void logEvent(string eventName, bool isTimed)
		{
			FlurryAndroid.logEvent(eventName, isTimed);
		}
		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			// Without isTimed the event is untimed, the same as the one-argument logEvent.
			FlurryAndroid.logEvent(eventName, parameters, false);
		}
		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			FlurryAndroid.logEvent(eventName, parameters, isTimed);
		}
		public static void endTimedEvent(string eventName)
		{
			// Closes a timed event that was started by a logEvent call with isTimed set to true.
			FlurryAndroid.endTimedEvent(eventName);
		}
		public static void PageView()
		{
			FlurryAndroid.onPageView();
		}
		public static void onError(string errorId, string message, string errorClass)
		{
			FlurryAndroid.onError(errorId, message, errorClass);
		}
	}
