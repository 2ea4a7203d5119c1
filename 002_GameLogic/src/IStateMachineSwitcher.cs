/*
 * Requests a switch to each of the game's states and passes what that state needs, such as a level
 * pair or number, start settings, a background scene name, or the mosaic's autoComplete and
 * fromEditor flags.
 */
namespace GameLogic
{
    public interface IStateMachineSwitcher
    {
        void SetTestMenuState();
        void SetEditorState();
        void SetEditorState(LevelPair levelPair);
        void SetMosaicState(LevelPair levelPair, string backgroundScene, bool autoComplete, bool fromEditor);
        void SetMainMenuState(string backgroundScene);
        void SetLevelMenuState(string backgroundScene);
        void SetPuzzleState(LevelNumber levelNumber, StartSettings startSettings, string backgroundScene);
        void SetStoreState();
        void SetSplashScreenState();
        void SetPaywallState();
    }
}
