/// <summary>
/// Callback given an int result with a float latitude and longitude.
/// </summary>
public delegate void GetLocationComplete(int result, float latitude, float longitude);
