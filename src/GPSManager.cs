using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The phone's position from the location service, and the distance from it to other users.
/// </summary>
public class GPSManager : MonoBehaviour
{
	public static float latitude = 0f;
	public static float longitude = 0f;

	private bool isGetData = false;
	private bool isGetting = false;

	private static GPSManager _instance = null;
	public static GPSManager instance {
		get {
			if (_instance == null) {
				Debug.Log("GPSManager is null.");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (this.gameObject);
		}
	}

	public bool IsGetData()
	{
		return isGetData;
	}

	/// <summary>
	/// Starts the location service and waits up to waitSec seconds for a position; the result goes
	/// to RecommendedUsersScript.OnLocationComplete, 1 on success and 2 on failure.
	/// </summary>
	public void GetLocation(int waitSec)
	{
		if (!isGetting)
			StartCoroutine(_GetLocation(waitSec));
	}

	IEnumerator _GetLocation(int waitSec)
	{
		isGetting = true;
		int result = 2;
		if (Input.location.isEnabledByUser) {
			Input.location.Start();
			float endTime = Time.time + waitSec;
			while (Input.location.status == LocationServiceStatus.Initializing && Time.time < endTime) {
				yield return new WaitForSeconds(1f);
			}
			if (Input.location.status == LocationServiceStatus.Running) {
				latitude = Input.location.lastData.latitude;
				longitude = Input.location.lastData.longitude;
				Raldavik.GAME_DATA.latitude = latitude;
				Raldavik.GAME_DATA.longitude = longitude;
				isGetData = true;
				result = 1;
			}
			Input.location.Stop();
		}
		isGetting = false;
		if (RecommendedUsersScript.instance != null)
			RecommendedUsersScript.instance.OnLocationComplete(result);
	}

	/// <summary>
	/// Great-circle (haversine) distance in km from this phone to the given position.
	/// </summary>
	public float GetDistanceFromMe(float lat, float lon)
	{
		double rad = Math.PI / 180.0;
		double dLat = (lat - latitude) * rad;
		double dLon = (lon - longitude) * rad;
		double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
			Math.Cos(latitude * rad) * Math.Cos(lat * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
		return (float)(6371.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
	}
}
