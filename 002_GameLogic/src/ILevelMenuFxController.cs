using DataBaseLib;

namespace GameLogic
{
    /// <summary>
    /// What the level menu's effect renders may reach.
    /// </summary>
    public interface ILevelMenuFxController
    {
        LevelBoxContainerGui LevelBoxContainerGui { get; }
        LevelArrowPanelGui LevelArrowPanelGui { get; }
        AchievementPanelGui AchievementPanelGui { get; }
        void RefreshPageDot(bool skipProcess);
        void ShowMessage(LocalizedTextType text, MessagePanelGui.PanelSize size);
    }
}
