/*
 * Base class for game states. It holds the shared StateMachineData and the owning machine,
 * forwards the shared managers through properties, and offers virtual hooks with neutral defaults.
 * Because it implements ILocalizer through DataBase, a state can be handed to GUI code that needs
 * localized text.
 */
using DataBaseLib;

namespace GameLogic
{
    public class State : ILocalizer
    {
        protected readonly StateMachineData StateMachineData;
        protected readonly IStateMachine StateMachine;
        public readonly string Name;

        protected State(StateMachineData stateMachineData, IStateMachine stateMachine)
        {
            StateMachineData = stateMachineData;
            StateMachine = stateMachine;
            // Uses the runtime type, so a SplashScreenState instance is named "SplashScreenState",
            // not "State".
            Name = GetType().Name;
        }

        /// <summary>
        /// These properties read StateMachineData on each access rather than caching.
        /// </summary>
        public LogMessager LogMessager
        {
            get
            {
                return StateMachineData.LogMessager;
            }
        }

        public DataBase DataBase
        {
            get
            {
                return StateMachineData.DataBase;
            }
        }

        public CheatManager CheatManager
        {
            get
            {
                return StateMachineData.CheatManager;
            }
        }

        public ProfileManager ProfileManager
        {
            get
            {
                return StateMachineData.ProfileManager;
            }
        }

        /// <summary>
        /// Defaults are: no scene, no asynchronous load, "Loading" as the scene for asynchronous
        /// loading, no cheat GUI handling, no black panel, and menu music; subclasses override what
        /// they need.
        /// </summary>
        public virtual string GetScene()
        {
            return null;
        }

        public virtual bool LoadSceneAsync()
        {
            return false;
        }

        public virtual string GetSceneToAsyncLoad()
        {
            return "Loading";
        }

        public virtual void OnUpdate(float elapse)
        {
        }

        public virtual void OnMouseDown()
        {
        }

        public virtual void OnMouseUp()
        {
        }

        public virtual void OnGui()
        {
        }

        public virtual bool OnCheatGui()
        {
            return false;
        }

        public virtual void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
        }

        public virtual void OnErrorWhileEnter()
        {
        }

        public virtual void OnApplicationQuit()
        {
        }

        /// <summary>
        /// Looks the text up in the shared DataBase, so every state returns the same text for a
        /// given type.
        /// </summary>
        public string GetLocalizedText(LocalizedTextType type)
        {
            return DataBase.GetLocalizedText(type);
        }

        public virtual BlackZtmlPanelGui GetBlackZtmlPanelGui()
        {
            return null;
        }

        public virtual void CloseButtonHideAnimation()
        {
        }

        public virtual void ArrowButtonHideAnimation()
        {
        }

        public virtual void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
        }

        public virtual MusicType GetMusicType()
        {
            return MusicType.Menu;
        }
    }
}
