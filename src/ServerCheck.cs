using UnityEngine;

/// <summary>
/// servercheck.txt under the patch address: status 0 runs as usual, 1 shows message and runs on,
/// 2 shows message and quits.
/// </summary>
public class ServerCheck {
	public int status;
	public string message;
}
