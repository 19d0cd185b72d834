/*
 * Logs each song entry's file names and three difficulty levels once, from a coroutine started in
 * Start; it only reads the data and changes nothing.
 */
using UnityEngine;
using System.Collections;

public class CsSearchMusicData : MonoBehaviour
{
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(SearchMusicData());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator SearchMusicData()
    {
        
        // The whole loop runs within one frame; the single wait after it only ends the coroutine.
        foreach (var kv in Raldavik.GAME_DATA.dicMusicList)
        {
            int MusicIndex = kv.Key;
            // Each field is read back through the key of the current pair.
            string MrName = Raldavik.GAME_DATA.dicMusicList[MusicIndex].Funi;
            string BmsName = Raldavik.GAME_DATA.dicMusicList[MusicIndex].JYJ;
            string EyeCatch = Raldavik.GAME_DATA.dicMusicList[MusicIndex].Jacket;
            int Dif_Normal = Raldavik.GAME_DATA.dicMusicList[MusicIndex].Normal;
            int Dif_Hard = Raldavik.GAME_DATA.dicMusicList[MusicIndex].Hard;
            int Dif_Expert = Raldavik.GAME_DATA.dicMusicList[MusicIndex].Expert;
            
            Debug.Log(string.Format("Index:{0} MR:{1} PT:{2} EYE:{3} Dif_NM:{4} Dif_HD:{5} Dif_EX:{6}", MusicIndex, MrName, BmsName, EyeCatch, Dif_Normal, Dif_Hard, Dif_Expert));
        }

        yield return new WaitForSeconds(0.001f);
    }
}
