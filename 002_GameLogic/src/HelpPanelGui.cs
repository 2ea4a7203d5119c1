/*
 * Drives a paged help overlay with one page object and one dot object per index of HelpPageSet,
 * two arrow panels, an OK button and a caption. CurrentPageIndex is the only state that selects a
 * page. The arrow buttons step it by one within the set's bounds, the dots jump straight to a
 * page, and each change goes through Refresh, which shows the matching page, marks the matching
 * dot and re-evaluates the arrow panels. Show and Hide only set the fade target, so OnUpdate has
 * to run every frame to move the fade and apply the canvas alpha. Clicks are wired in SetListener,
 * not in the constructor, so no button reacts until it is called.
 */
using System;
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class HelpPanelGui : GameObjectGui
    {
        /// <summary>
        /// Receives the OK click. The panel does not hide itself, so the listener decides what
        /// comes next.
        /// </summary>
        public interface IListener
        {
            void OnHelpOkButtonClick();
        }
        
        
        /// <summary>
        /// Parent of the pages, the dots, the OK button and the centre panel. OnUpdate switches it
        /// on or off from VisibleValue.NoZero().
        /// </summary>
        private readonly GameObjectGui InfoPanel;
        private readonly GameObjectGui CenterPanel;
        
        private readonly AnimGameObjectGui LeftPanel;
        private readonly AnimGameObjectGui RightPanel;
        
        private readonly TooltipAnimButtonGui LeftButton;
        private readonly TooltipAnimButtonGui RightButton;
        
        private readonly GameObjectGui CaptionFrame;
        private readonly TextGui Caption;
        
        private readonly TooltipAnimButtonGui OkButton;

        private readonly Array1<HelpPageSet, PageGui> PageGui;
        private readonly Array1<HelpPageSet, PageDotGui> PageDot;

        /// <summary>
        /// Arrow panel states read through BecomeTrue and BecomeFalse in RefreshPanel, so an
        /// arrow's Show or Hide runs on a change and not on every refresh.
        /// </summary>
        private VersionBool LeftVisible = new VersionBool(false);
        private VersionBool RightVisible = new VersionBool(false);

        /// <summary>
        /// Fade of the whole panel. Its float value sets the canvas alpha and its bool value gates
        /// both arrow panels.
        /// </summary>
        private readonly MoveableBool VisibleValue = new MoveableBool(false);
        private readonly MoveableFloat CurrentPageFloat = new MoveableFloat(1);
        
        /// <summary>
        /// Starts at index 1. The constructor's Refresh therefore opens on the first page, and Show
        /// keeps whatever page was last viewed.
        /// </summary>
        private Index1<HelpPageSet> CurrentPageIndex = new Index1<HelpPageSet>(1);
        
        /// <summary>
        /// Lookups go through parents, so InfoPanel must exist before CenterPanel, CaptionFrame
        /// before Caption, and each arrow panel before its button.
        /// </summary>
        private HelpPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject, ILocalizer localizer) : base(gameObject)
        {
            InfoPanel = new GameObjectGui(GetChild("InfoPanel"));
            CenterPanel = new GameObjectGui(InfoPanel.GetChild("CenterPanel"));
            
            LeftPanel = new AnimGameObjectGui(GetChild("LeftPanel"));
            LeftButton = new TooltipAnimButtonGui(LocalizedTextType.Help_Hint_Left, stateMachine, LeftPanel.GetChild("LeftButton"));
            RightPanel = new AnimGameObjectGui(GetChild("RightPanel"));
            RightButton = new TooltipAnimButtonGui(LocalizedTextType.Help_Hint_Right, stateMachine, RightPanel.GetChild("RightButton"));
            CaptionFrame = new TextGui(CenterPanel.GetChild("CaptionFrame"));
            Caption = new TextGui(CaptionFrame.GetChild("Caption"));
            OkButton = new TooltipAnimButtonGui(LocalizedTextType.Help_Hint_OK, stateMachine, InfoPanel.GetChild("OkButton"));

            // One dot per HelpPageSet index, found under InfoPanel by the name PageDot_ followed
            // by the index's string form. Pages below use Page_ the same way.
            PageDot = new Array1<HelpPageSet, PageDotGui>(SetInfoHelper.HelpPageSet);
            foreach (var i in PageDot.TraverseIndex())
            {
                PageDot[i] = new PageDotGui(InfoPanel.GetChild("PageDot_" + i));
            }

            PageGui = new Array1<HelpPageSet, PageGui>(SetInfoHelper.HelpPageSet);
            foreach (var i in PageGui.TraverseIndex())
            {
                PageGui[i] = new PageGui(localizer, InfoPanel.GetChild("Page_" + i));
            }
            
            // Fills each page's numbered text slots with fixed localization keys. Slot counts
            // differ, from one on page 5 to four on pages 2, 3, 4, 6 and 8.
            var page1 = PageGui[new Index1<HelpPageSet>(1)];
            page1.SetPanelText(1, LocalizedTextType.Help_Step1_1);
            page1.SetPanelText(2, LocalizedTextType.Help_Step1_2);
            page1.SetPanelText(3, LocalizedTextType.Help_Step1_3);

            var page2 = PageGui[new Index1<HelpPageSet>(2)];
            page2.SetPanelText(1, LocalizedTextType.Help_Step2_1);
            page2.SetPanelText(2, LocalizedTextType.Help_Step2_2);
            page2.SetPanelText(3, LocalizedTextType.Help_Step2_3);
            page2.SetPanelText(4, LocalizedTextType.Help_Step2_4);
            
            var page3 = PageGui[new Index1<HelpPageSet>(3)];
            page3.SetPanelText(1, LocalizedTextType.Help_Step3_1);
            page3.SetPanelText(2, LocalizedTextType.Help_Step3_2);
            page3.SetPanelText(3, LocalizedTextType.Help_Step3_3);
            page3.SetPanelText(4, LocalizedTextType.Help_Step3_4);
            
            var page4 = PageGui[new Index1<HelpPageSet>(4)];
            page4.SetPanelText(1, LocalizedTextType.Help_Step4_1);
            page4.SetPanelText(2, LocalizedTextType.Help_Step4_2);
            page4.SetPanelText(3, LocalizedTextType.Help_Step4_3);
            page4.SetPanelText(4, LocalizedTextType.Help_Step4_4);
            
            var page5 = PageGui[new Index1<HelpPageSet>(5)];
            page5.SetPanelText(1, LocalizedTextType.Help_Step5_1);

            var page6 = PageGui[new Index1<HelpPageSet>(6)];
            page6.SetPanelText(1, LocalizedTextType.Help_Step6_1);
            page6.SetPanelText(2, LocalizedTextType.Help_Step6_2);
            page6.SetPanelText(3, LocalizedTextType.Help_Step6_3);
            page6.SetPanelText(4, LocalizedTextType.Help_Step6_4);
            
            var page7 = PageGui[new Index1<HelpPageSet>(7)];
            page7.SetPanelText(1, LocalizedTextType.Help_Step7_1);
            page7.SetPanelText(2, LocalizedTextType.Help_Step7_2);
            
            var page8 = PageGui[new Index1<HelpPageSet>(8)];
            page8.SetPanelText(1, LocalizedTextType.Help_Step8_1);
            page8.SetPanelText(2, LocalizedTextType.Help_Step8_2);
            page8.SetPanelText(3, LocalizedTextType.Help_Step8_3);
            page8.SetPanelText(4, LocalizedTextType.Help_Step8_4);
            
            var page9 = PageGui[new Index1<HelpPageSet>(9)];
            page9.SetPanelText(1, LocalizedTextType.Help_Step9_1);
            page9.SetPanelText(2, LocalizedTextType.Help_Step9_2);
            page9.SetPanelText(3, LocalizedTextType.Help_Step9_3);

            // VisibleValue is still constructed as false here, so the Refresh that follows picks
            // page 1 but leaves both arrow panels hidden.
            VisibleValue.SetSpeed(3);
            
            Refresh();

            Caption.SetText(localizer.GetLocalizedText(LocalizedTextType.Menu_HelpHead));
        }

        public static HelpPanelGui Find(IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer)
        {
            var gameObject = RenderHelper.Find("HelpPanelGui");
            return new HelpPanelGui(stateMachine, gameObject, localizer);
        }

        /// <summary>
        /// Left and right stay inside this class, the OK click goes to the listener, and each dot
        /// jumps to its own page.
        /// </summary>
        public void SetListener(IListener listener)
        {
            LeftButton.SetClickAction(OnLeftButtonClick, SoundType.ButtonClick);
            RightButton.SetClickAction(OnRightButtonClick, SoundType.ButtonClick);
            OkButton.SetClickAction(listener.OnHelpOkButtonClick, SoundType.ButtonClick);
            
            foreach (var i in PageDot.TraverseWithIndex())
            {
                // Copied into a local so each lambda keeps the index of the dot it was attached
                // to.
                var index = i.Index;
                i.Object.SetClickAction(() => OnDotButtonClick(index), SoundType.ButtonClick);
            }
        }

        /// <summary>
        /// Advances every animated part by the same elapsed time, then applies the fade.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            VisibleValue.OnUpdate(elapse);
            CurrentPageFloat.OnUpdate(elapse);
            
            LeftButton.OnUpdate(elapse);
            RightButton.OnUpdate(elapse);
            OkButton.OnUpdate(elapse);
            
            foreach (var i in PageDot)
            {
                i.OnUpdate(elapse);
            }

            foreach (var i in PageGui)
            {
                i.OnUpdate(elapse);
            }
            
            // Alpha follows the fade value, and InfoPanel activation follows NoZero(), so pages
            // and buttons stay active while the panel fades out.
            SetCanvasGroupAlpha(VisibleValue.ValueFloat);
            InfoPanel.SetActive(VisibleValue.NoZero());
        }

        /// <summary>
        /// Sets the fade target and re-runs RefreshPanel so the arrow panels follow the panel's
        /// visibility. The current page is kept.
        /// </summary>
        public void Show()
        {
            VisibleValue.Set(true);
            RefreshPanel();
        }

        public void Hide()
        {
            VisibleValue.Set(false);
            RefreshPanel();
        }

        /// <summary>
        /// Steps back only while above the first index. For example, page 3 becomes page 2, but on
        /// page 1 the click does nothing and Refresh is not called.
        /// </summary>
        public void OnLeftButtonClick()
        {
            if (CompareHelper.Greater(CurrentPageIndex, PageGui.SetInfo.MinIndex))
            {
                CurrentPageIndex = CurrentPageIndex.Plus(-1);
                Refresh();
            }
        }

        /// <summary>
        /// Mirror of the left button: it advances only while below the last index of the set.
        /// </summary>
        public void OnRightButtonClick()
        {
            if (CompareHelper.Less(CurrentPageIndex, PageGui.SetInfo.MaxIndex))
            {
                CurrentPageIndex = CurrentPageIndex.Plus(1);
                Refresh();
            }
        }

        /// <summary>
        /// No bounds check is made here. The index comes from the dot's own position in PageDot, so
        /// it is always a valid page.
        /// </summary>
        public void OnDotButtonClick(Index1<HelpPageSet> index)
        {
            CurrentPageIndex = index;
            Refresh();
        }

        /// <summary>
        /// Example: going from page 1 to page 2 while shown turns the left state from false to
        /// true, so LeftPanel shows and its button animates. The right state stays true, so
        /// RightPanel is left untouched.
        /// </summary>
        public void RefreshPanel()
        {
            LeftVisible.Set(LeftArrowPanelVisible());
            RightVisible.Set(RightArrowPanelVisible());

            if (LeftVisible.BecomeTrue())
            {
                LeftPanel.Show();
                LeftButton.ShowAnimation();
            }

            if (LeftVisible.BecomeFalse())
            {
                LeftPanel.Hide();
            }
            
            if (RightVisible.BecomeTrue())
            {
                RightPanel.Show();
                RightButton.ShowAnimation();
            }

            if (RightVisible.BecomeFalse())
            {
                RightPanel.Hide();
            }            
        }
        
        /// <summary>
        /// Exactly one page is visible and exactly one dot is current, the ones whose index equals
        /// CurrentPageIndex.
        /// </summary>
        public void Refresh()
        {
            foreach (var i in PageGui.TraverseWithIndex())
            {
                i.Object.SetVisible(i.Index == CurrentPageIndex);
            }
            
            foreach (var i in PageDot.TraverseWithIndex())
            {
                i.Object.SetCurrent(true, i.Index == CurrentPageIndex, false);
            }

            // Moves the float toward the page number, with 1 as the time argument and Helper.Cos
            // as the curve.
            CurrentPageFloat.MoveToWithConstTime(CurrentPageIndex.Value, 1, Utils.Helper.Cos);

            RefreshPanel();
        }

        /// <summary>
        /// True only while the panel is shown and not on the first page. RightArrowPanelVisible is
        /// the same test against the last page.
        /// </summary>
        private bool LeftArrowPanelVisible()
        {
            return VisibleValue.ValueBool && 
                   CompareHelper.NotEqual(CurrentPageIndex, PageGui.SetInfo.MinIndex);
        }
        
        private bool RightArrowPanelVisible()
        {
            return VisibleValue.ValueBool && 
                   CompareHelper.NotEqual(CurrentPageIndex, PageGui.SetInfo.MaxIndex);
        }
    }
}
