namespace GameLogic
{
    /// <summary>
    /// The level editor: finds its two panels and joins them to an EditorLevelController, opened
    /// on the level given, else on the list of levels. The editor is mostly drawn with GUILayout.
    /// </summary>
    public class EditorState : State
    {
        private readonly EditorLevelController EditorLevelController;

        public EditorState(StateMachineData stateMachineData, IStateMachine stateMachine) : this(null, stateMachineData, stateMachine)
        {
        }

        public EditorState(LevelPair levelPair, StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
            var editorPanelGui = EditorPanelGui.Find(stateMachineData.PaletteData);
            var palettePanelGui = PalettePanelGui.Find(stateMachineData.PaletteData);
            EditorLevelController = levelPair == null
                ? new EditorLevelController(editorPanelGui, palettePanelGui, stateMachineData, stateMachine)
                : new EditorLevelController(levelPair, editorPanelGui, palettePanelGui, stateMachineData, stateMachine);
            editorPanelGui.SetListener(EditorLevelController);
            palettePanelGui.SetListener(EditorLevelController);
        }

        public override void OnUpdate(float elapse)
        {
            EditorLevelController.OnUpdate(elapse);
        }

        public override void OnGui()
        {
            EditorLevelController.OnGui();
        }
    }
}
