/*
 * Routes clicks from many buttons through one method by matching the clicked GameObject's name to
 * a call on the CsLoadingMusicData component. That component is looked up on "Main Camera" in
 * Start, so Start must run before any click. A button works only if its object name matches a case
 * exactly; any other name does nothing.
 */
using UnityEngine;

public class CsPlayerButton : MonoBehaviour
{
    /// <summary>
    /// Cached by Start; every case in DebugButton calls through it.
    /// </summary>
    private CsLoadingMusicData lm;

    void Start()
    {
        // Find matches the object by its exact name, so renaming the camera breaks every button.
        lm = GameObject.Find("Main Camera").GetComponent<CsLoadingMusicData>();

    }

    public void DebugButton()
    {
        // The case labels are the GameObject names in the scene; renaming a button object silently
        // unbinds it.
        switch (this.gameObject.name)
        {
            case "Debug_GoToMain":
                lm.Debug_GoToMain();
                break;

            case "GameClearButton":
                lm.Debug_GameClear();
                break;

            // Song slots 1 to 7 map straight to the number passed.
            case "Debug_MusicSelect_1":
                lm.SetDebugMusicSelect(1);
                break;
            case "Debug_MusicSelect_2":
                lm.SetDebugMusicSelect(2);
                break;
            case "Debug_MusicSelect_3":
                lm.SetDebugMusicSelect(3);
                break;
            case "Debug_MusicSelect_4":
                lm.SetDebugMusicSelect(4);
                break;
            case "Debug_MusicSelect_5":
                lm.SetDebugMusicSelect(5);
                break;
            case "Debug_MusicSelect_6":
                lm.SetDebugMusicSelect(6);
                break;
            case "Debug_MusicSelect_7":
                lm.SetDebugMusicSelect(7);
                break;

            case "Debug_MusicSelect_Start":
                lm.SetStart();
                break;


            case "Debug_DiffSelect_1":
                lm.SetDebugDifficultySelect(1);
                break;
            case "Debug_DiffSelect_2":
                lm.SetDebugDifficultySelect(2);
                break;
            case "Debug_DiffSelect_3":
                lm.SetDebugDifficultySelect(3);
                break;
            case "Debug_DiffSelect_Tutorial":
                // The tutorial option is passed as difficulty 4, after the three numbered
                // difficulties.
                lm.SetDebugDifficultySelect(4);
                break;
                
            case "CheatHide_1":
                lm.DebugOnCheatButton(1);
                break;
            case "CheatHide_2":
                lm.DebugOnCheatButton(2);
                break;
            case "CheatHide_3":
                lm.DebugOnCheatButton(3);
                break;

            case "Debug_SyncMinus":
                // Sync and speed share one convention: 1 lowers the value, 2 raises it.
                lm.SyncSetting(1);
                break;
            case "Debug_SyncPlus":
                lm.SyncSetting(2);
                break;

            case "Debug_SpeedMinus":
                lm.SpeedSetting(1);
                break;
            case "Debug_SpeedPlus":
                lm.SpeedSetting(2);
                break;

            case "GamePauseButton":
                lm.GamePauseButton();
                break;

            case "GameReStartButton":
                lm.DebugAllReset();
                break;

            case "GameDebugViewButton":
                lm.DebugTextSwitchSet();
                break;
            case "ScreenShotButton":
                lm.DebugScreenShot();
                break;

            ///게임 일시정지
            case "Right_Button_1":
                // Pauses the same way as GamePauseButton.
                lm.GamePauseButton();
                break;

            case "Right_Button_2":                
                // Options 2 and 3 pass the same codes to GameOveringButton as the game-over
                // buttons, but tag the talking data "Exit" instead of "GameOver".
                lm.GameOveringButton(2);
                lm.SetTalkingData("Exit");
                break;

            case "Right_Button_3":
                lm.GameOveringButton(3);
                lm.SetTalkingData("Exit");
                break;


            ///게임 오버
            case "GemOver_Button_1":
                // Option 1 sets no talking data, unlike options 2 and 3.
                lm.GameOveringButton(1);                               
                break;

            case "GemOver_Button_2":
                lm.GameOveringButton(2);
                lm.SetTalkingData("GameOver");
                break;

            case "GemOver_Button_3":
                lm.GameOveringButton(3);
                lm.SetTalkingData("GameOver");
                break;


        }


    }


   
}
