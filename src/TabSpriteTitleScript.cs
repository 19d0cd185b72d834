using UnityEngine;

/* タブの明るさを操作 */
public class TabSpriteTitleScript : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //スプライトを明るくするか
    public void SetSprite(bool on)
    {
        // Selected tabs draw at full alpha, and the others are dimmed to 0.7.
        if (on)
        {
            this.gameObject.GetComponent<UISprite>().alpha = 1f;
        }
        else
        {
            this.gameObject.GetComponent<UISprite>().alpha = 0.7f;
        }
    }
}
