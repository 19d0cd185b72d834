/// <summary>
/// Callback given a command string and its data string, returning nothing.
/// </summary>
public delegate void RequestComplete(string cmd, string data);
