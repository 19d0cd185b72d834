/*
 * Shows at most one VIP icon: SetLevel stores the level and, through NGUITools, activates
 * icons[lv] and deactivates every other slot.
 */
using UnityEngine;

public class VipIconScript : MonoBehaviour 
{

    public GameObject[] icons = new GameObject[10];

    int vip_level;

	
	// Use this for initialization
	void Start () 
	{
      
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void SetLevel(int lv)
    {
       
        vip_level = lv;

        // A level outside 0 to 9 matches no index, so all ten icons end up hidden; for example, 10
        // hides every one.
        for (int i = 0; i < 10; i++)
        {
            if (i == vip_level)
            {
                NGUITools.SetActive(icons[i], true);
               
            }
            else
            {
                NGUITools.SetActive(icons[i], false);
               

            }
        }
    }
        
}
