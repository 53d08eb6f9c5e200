/*
 * Runs the game's screen flow. After the opening fade it opens the field, then shows the record,
 * the main menu set and enables mouse clicks. Menu choices come back as integer indexes to
 * MenuCommand, which starts short coroutines that hide the record, open a panel and show that
 * panel's menu set. Every back choice ends in ReturnSequence. When the field reports the end of a
 * game, the gun is sent to position 50 while the results are shown, and the title menu returns
 * only after both have finished. itsMenuSetIndex tracks the menu set currently on screen.
 */
using UnityEngine;
using System;

// =============================================================================
//
// GameMasterController
//
using System.Collections;

public class GameMasterController : MonoBehaviour {

    [SerializeField]
    private GameFieldController itsGameField = null;
    [SerializeField]
    private ResultDisplayAction itsResultDisplay = null;
    [SerializeField]
    private RecordDisplay itsRecordDisplay = null;
    [SerializeField]
    private OtherSetting itsOtherSetting = null;
    [SerializeField]
    private AudioSetting itsAudioSetting = null;
    [SerializeField]
    private WinSizeSetting itsWinSizeSetting = null;
    [SerializeField]
    private MenuManager itsMenu = null;
    [SerializeField]
    private HelpAction itsHelp = null;
    [SerializeField]
    private StoryNoteAction itsStoryNote = null;
    [SerializeField]
    private TitleAction itsTitle = null;
    [SerializeField]
    private GunMotor itsGunMotor = null;

    /// <summary>
    /// Menu set currently shown, or -1 once QUIT has started; the default branch of MenuCommand
    /// shows this set again after an unknown index.
    /// </summary>
    private int   itsMenuSetIndex = -1;
    private ScoreManager itsScoreManager = null;
    /// <summary>
    /// Set true only by the GunMotor move callback in GameOver; GameOverSequence waits on it before
    /// bringing back the title.
    /// </summary>
    private bool  itsGameOverFlag = false;


    private void Awake () {
        // ScoreManager must sit on this same GameObject, since GetComponent looks only here.
        itsScoreManager = GetComponent<ScoreManager>();
        // オープニング
        GlobalFader.SetStartAction(0.5f,
            () => { AudioClipPlayer.PlayOpening(); },
            () => { StartCoroutine(OpeningSequence1()); }
        );
        // Wires the callbacks: menu choices arrive in MenuCommand, closing the audio panel arrives
        // in AudioSettingDone, and the field's end of game arrives in GameOver.
        itsMenu.    SetDelegate(MenuCommand);
        itsAudioSetting.SetDelegate(AudioSettingDone);
        itsGameField.   SetDelegate(GameOver);
    }
    // オープニングシーケンス
    //  GameField.OpenField（完了）
    //  GameMaster.OpeningSequence2
    private IEnumerator OpeningSequence1 () {
        yield return new WaitForSeconds(0.1f);
        // OpenField takes a completion callback, so OpeningSequence2 starts only once the field
        // has finished opening.
        itsGameField.OpenField(() => { StartCoroutine(OpeningSequence2()); });
    }

    private IEnumerator OpeningSequence2 () {
        yield return new WaitForSeconds(0.1f);
        // Titleメニュー表示
        itsRecordDisplay.ShowRecord(true);
        itsMenuSetIndex = (int)MenuSetType.MainMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);
        // Clicks are enabled only after the first menu is up; the QUIT branch disables them again
        // before closing.
        GetComponent<MouseClickDispatcher>().SetActive(true);
    }


    // Titleメニューのアクション
    //  タイトルオフ
    //  GameMaster.StartGameSequence
    //  終了
    //  操作説明表示
    //  story note表示
    //  その他設定メニュー表示
    //  ウィンドウサイズ設定表示
    //  操作説明ページ
    //  操作説明戻る
    //  story noteページ
    //  story note戻る
    //  音量設定
    //  ウィンドウサイズ設定
    //  その他設定
    private void MenuCommand (int theMenuIndex) {
        // Indexes 0 to 6 come from the main menu. From 10 up, the tens digit picks the panel (1
        // help, 2 story note, 3 window size, 4 other settings) and theMenuIndex % 10 is the page
        // or option passed on, with 9 meaning back. For example, 33 gives ChangeWinSize(3) and 49
        // closes other settings.
        switch (theMenuIndex) {
            case 3:         // START
                itsTitle.HideTitle();
                StartCoroutine(StartGameSequence());
                break;
            case 2:         // QUIT
                // The quit chain runs CloseField, then QuitSequence1 on its callback, then a
                // fade-out, then QuitSequence2.
                itsMenuSetIndex = -1;
                GetComponent<MouseClickDispatcher>().SetActive(false);
                itsRecordDisplay.HideRecord();
                itsScoreManager.GameReset();
                itsMenu.QuitMenu();
                itsGameField.CloseField(() => { StartCoroutine(QuitSequence1()); });
                break;
            case 1:         // Help
                itsTitle.HideTitle();
                StartCoroutine(HelpActivateSequence());
                break;
            case 0:         // story note
                itsTitle.HideTitle();
                StartCoroutine(NoteActivateSequence());
                break;
            case 4:         // Preferences
                itsTitle.HideTitle();
                StartCoroutine(PrefsActivateSequence());
                break;
            case 5:         // Change Volume
                itsTitle.HideTitle();
                StartCoroutine(AudioActivateSequence());
                break;
            case 6:         // Change Win Size
                itsTitle.HideTitle();
                StartCoroutine(WinSizeActivateSequence());
                break;
            case 10:        // Help（1ページ目）
            case 11:        // Help（2ページ目）
            case 12:        // Help（3ページ目）
            case 13:        // Help（4ページ目）
                // 12 % 10 gives page 2. The help menu set is shown again after each page choice so
                // the player can pick another page.
                itsHelp.SetPage(theMenuIndex % 10);
                itsMenuSetIndex = (int)MenuSetType.HelpMenu;
                itsMenu.ShowMenu(itsMenuSetIndex);      // Helpメニュー表示
                break;
            case 19:        // Help（ページ戻る）
                itsHelp.SetActive(false);
                StartCoroutine(ReturnSequence());
                break;
            case 20:        // story note1
            case 21:        // story note2
                itsStoryNote.SetPage(theMenuIndex % 10);
                itsMenuSetIndex = (int)MenuSetType.StoryMenu;
                itsMenu.ShowMenu(itsMenuSetIndex);      // story noteメニュー表示
                break;
            case 29:        // story note（戻る）
                itsStoryNote.SetActive(false);
                StartCoroutine(ReturnSequence());
                break;
            case 30:        // small
            case 31:        // midium
            case 32:        // large
            case 33:        // largest
            case 34:        // fullWindow
            case 35:        // fullScreen
                itsWinSizeSetting.ChangeWinSize(theMenuIndex % 10);
                itsMenuSetIndex = (int)MenuSetType.WinSizeMenu;
                itsMenu.ShowMenu(itsMenuSetIndex);
                break;
            case 39:        // Win Size戻る
                itsWinSizeSetting.CloseSetting();
                StartCoroutine(ReturnSequence());
                break;
            case 40:        // time remaining
            case 41:        // speech
            case 42:        // none
                // 40 maps to 0, 41 to 1, and 42 to -1.
                itsOtherSetting.SetSpeech(theMenuIndex == 42
                    ? -1 : theMenuIndex - 40);
                itsMenuSetIndex = (int)MenuSetType.PrefsMenu;
                itsMenu.ShowMenu(itsMenuSetIndex);
                break;
            case 49:        // その他設定戻る
                itsOtherSetting.CloseSetting(-1);
                StartCoroutine(ReturnSequence());
                break;

            default:
                // The message prints only in the editor. In a build an unknown index does nothing
                // except show the current menu set again.
                if (Application.isEditor) print("Invalid menu index. " + theMenuIndex);
                itsMenu.ShowMenu(itsMenuSetIndex);
                break;
        }
    }


    // ゲーム開始シーケンス
    //  StartCoroutine
    //  GameMaster.満を持してゲーム開始
    //  実施
    private IEnumerator StartGameSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        // The score is reset while the record is hidden, 0.4 s before GameStart.
        itsScoreManager.GameReset();
        yield return new WaitForSeconds(0.4f);

        itsScoreManager.GameStart();
        // Runs a full garbage collection while the screen is still idle, right before the field
        // starts play.
        System.GC.Collect();
        itsGameField.StartGame();
    }


    // ゲーム終了シーケンス
    //  GameMaster.GameOverSequence
    private void GameOver () {
        // The flag is cleared before the move starts, so the wait in GameOverSequence cannot pass
        // on a value left from an earlier game. Position 50 maps to a body angle of (50 - 50) *
        // 1.8 = 0 degrees in GunMotor.
        itsGameOverFlag = false;
        itsGunMotor.MovePosition(50,
            () => { itsGameOverFlag = true; }
        );
        // The gun move and this sequence run side by side.
        StartCoroutine(GameOverSequence());
    }

    private IEnumerator GameOverSequence () {
        yield return new WaitForSeconds(0.1f);
        itsScoreManager.GameOver();

        yield return null;
        itsResultDisplay.ShowResult();
        // Results stay up for at least 2 s. The WaitWhile then holds until the gun has arrived, so
        // the title returns after whichever of the two ends later.
        yield return new WaitForSeconds(2.0f);
        // 砲台移動終了待ち
        yield return new WaitWhile(() => { return !itsGameOverFlag; });
        // Passes true, as after the opening; ReturnSequence passes false.
        itsRecordDisplay.ShowRecord(true);
        itsMenuSetIndex = (int)MenuSetType.MainMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);      // Titleメニュー表示
        itsTitle.ShowTitle();
    }


    /// <summary>
    /// Shared by all four back choices (19, 29, 39, 49) and by AudioSettingDone. After 0.2 s it
    /// restores the record, the main menu set and the title.
    /// </summary>
    private IEnumerator ReturnSequence () {
        yield return new WaitForSeconds(0.2f);
        itsRecordDisplay.ShowRecord(false);
        itsMenuSetIndex = (int)MenuSetType.MainMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);      // Titleメニュー表示
        itsTitle.ShowTitle();
    }


    // Help表示シーケンス
    //  GameMaster.Help表示シーケンス
    //  ActivateHelp
    //  Helpメニュー表示
    private IEnumerator HelpActivateSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        yield return new WaitForSeconds(0.1f);
        itsHelp.SetActive(true);
        // One frame passes between activating the panel and showing its menu set; the story note,
        // other settings and window size sequences follow the same pattern.
        yield return null;
        itsMenuSetIndex = (int)MenuSetType.HelpMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);      // Helpメニュー表示
    }


    // story note表示シーケンス
    //  story note表示シーケンス
    //  ActivatestoryNote
    //  story noteメニュー表示
    private IEnumerator NoteActivateSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        yield return new WaitForSeconds(0.1f);
        itsStoryNote.SetActive(true);
        yield return null;
        itsMenuSetIndex = (int)MenuSetType.StoryMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);      // story noteメニュー表示
    }


    // その他設定表示シーケンス
    //  その他設定表示シーケンス
    //  OtherSetting.OpenSetting
    //  その他設定メニュー表示
    private IEnumerator PrefsActivateSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        yield return new WaitForSeconds(0.1f);
        itsOtherSetting.OpenSetting();
        yield return null;
        itsMenuSetIndex = (int)MenuSetType.PrefsMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);
    }


    // お音設定表示シーケンス
    //  お音設定表示シーケンス
    //  AudioSetting.OpenSetting
    //  AudioSettingDone
    //  （お音設定表示終了）
    private IEnumerator AudioActivateSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        yield return new WaitForSeconds(0.1f);
        // No menu set is shown here. The audio panel handles its own input and reports back
        // through AudioSettingDone, registered in Awake.
        itsAudioSetting.OpenSetting();
    }

    private void AudioSettingDone () {
        StartCoroutine(ReturnSequence());
    }


    // ウィンドウサイズ設定表示シーケンス
    //  ウィンドウサイズ設定表示シーケンス
    //  OpenMenu
    //  ウィンドウサイズ設定メニュー表示
    private IEnumerator WinSizeActivateSequence () {
        yield return new WaitForSeconds(0.1f);
        itsRecordDisplay.HideRecord();
        yield return new WaitForSeconds(0.1f);
        itsWinSizeSetting.OpenSetting();
        yield return null;
        itsMenuSetIndex = (int)MenuSetType.WinSizeMenu;
        itsMenu.ShowMenu(itsMenuSetIndex);
    }


    // 終了シーケンス
    //  StartCoroutine
    //  GameMaster.Quit
    //  画面暗転
    private IEnumerator QuitSequence1 () {
        yield return new WaitForSeconds(0.2f);
        // The fade-out's completion callback starts QuitSequence2.
        GlobalFader.FadeOut(0.5f, () => { StartCoroutine(QuitSequence2()); });
    }

    private IEnumerator QuitSequence2 () {
        yield return new WaitForSeconds(0.5f);
        // Application.Quit has no effect in the editor, so the editor only prints.
        if (Application.isEditor) print("QUIT");
        else Application.Quit();
    }
}
