// The menu sets of MenuManager, in the order GameMasterController shows them.
public enum MenuSetType
{
    MainMenu,       // 0 title
    HelpMenu,       // 1 help
    StoryMenu,      // 2 story note
    WinSizeMenu,    // 3 window size
    PrefsMenu       // 4 prefs
}
