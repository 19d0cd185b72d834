/*
 * Per-field flags that ProfileEditScript uses: bCreate once the list is built, bOpen while the
 * popup shows.
 */
using UnityEngine;
using Raldavik;

public class ProfileInputItemScript : MonoBehaviour
{
	[HideInInspector]
	public bool bCreate = false;
	[HideInInspector]
	public bool bOpen = false;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
