/*
 * Fades this object in over a second, waits one second, fades out, then loads the title scene.
 */
using UnityEngine;

public class CIScript : MonoBehaviour
{
    bool bNext = false;

	// Use this for initialization
	void Start ()
    {
        TweenAlpha.Begin(this.gameObject, 1.0f, 1.0f).SetOnFinished(OnFinishedFade);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnFinishedFade()
    {
        if (!bNext)
        {
            // Setting bNext makes the next finished fade load the scene instead.
            Invoke("StartFadeOut", 1.0f);
            bNext = true;
        }
        else
        {
            NextScene();
        }
    }

    public void StartFadeOut()
    {
        TweenAlpha.Begin(this.gameObject, 1.0f, 0.0f);
    }

    public void NextScene()
    {
        Application.LoadLevel((int)SceneManager.SceneID.TITLE);
    }
}
