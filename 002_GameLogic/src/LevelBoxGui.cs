/*
 * Builds and drives one level-selection box from the "Gui/LevelBoxGui" prefab, wrapping its
 * ribbon, three stars, per-type icons, frames, lock and picture children, and placing it on a
 * four-column grid by sublevel index. Set stores the level number and sublevel type, then calls
 * ShowStar, which reads LevelNumber, and SetStateType, which reads SublevelType, so both fields
 * must be set before those calls. ShowStar and SetStateType only change target flags and animator
 * triggers. OnUpdate advances the MoveableBool fades each frame and pushes all flags into active
 * state, alpha and color. SetLevelData builds one PictureColorGui per coloured cell, and OnUpdate
 * drives these with an accumulated time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using DataBaseLib;
namespace GameLogic
{
	public class LevelBoxGui : TooltipAnimButtonGui
	{
		private readonly Animator LentaAnimator;
		private readonly Animator Star1Animator;
		private readonly Animator Star2Animator;
		private readonly Animator Star3Animator;
		private readonly GameObjectGui Star1Position;
		private readonly GameObjectGui Star2Position;
		private readonly GameObjectGui Star3Position;
		private readonly ILocalizer Localizer;
		private readonly ImageGui Lenta;
		private readonly ImageGui Star1;
		private readonly ImageGui Star2;
		private readonly ImageGui Star3;
		private readonly ImageGui IconSimpleCurrent;
		private readonly ImageGui IconSimpleLocked;
		private readonly ImageGui IconBonusCurrent;
		private readonly ImageGui IconBonusLocked;
		private readonly ImageGui IconPuzzleCurrent;
		private readonly ImageGui IconPuzzleLocked;
		private readonly GameObjectGui Frame1;
		private readonly GameObjectGui Frame2;
		private readonly GameObjectGui Frame3;
		private readonly GameObjectGui PictureCenter;
		private readonly GameObjectGui PictureCorner;
		private readonly ImageGui PuzzleImage;
		private readonly ImageGui Lock;
		private readonly TextGui SublevelIndexCurrent;
		private readonly TextGui SublevelIndexLocked;
		private readonly SpriteReferenceMono SpriteReferenceMono;
		/// <summary>
		/// Written only by Set and read by SetStateType to decide which icon pair, simple, bonus or
		/// puzzle, can become visible.
		/// </summary>
		private SublevelType SublevelType;
		public LevelNumber LevelNumber;
		/// <summary>
		/// Running sum of every elapse passed to OnUpdate, handed to each PictureColorGui; nothing
		/// resets it.
		/// </summary>
		private float Time;
		/// <summary>
		/// Ribbon and star flags are read through CurrnetValue for alpha and BecomeTrue for
		/// animation; the stars start false.
		/// </summary>
		private VersionBool LentaVisible = new VersionBool();
		private VersionBool Star1Visible = new VersionBool(false);
		private VersionBool Star2Visible = new VersionBool(false);
		private VersionBool Star3Visible = new VersionBool(false);
		/// <summary>
		/// Fading flags: OnUpdate steps them, deactivates an object whose value is zero and
		/// otherwise uses ValueFloat as its alpha.
		/// </summary>
		private readonly MoveableBool LockVisible = new MoveableBool(false);
		private readonly MoveableBool IconSimpleCurrentVisible = new MoveableBool(false);
		private readonly MoveableBool IconSimpleLockedVisible = new MoveableBool(false);
		private readonly MoveableBool IconBonusCurrentVisible = new MoveableBool(false);
		private readonly MoveableBool IconBonusLockedVisible = new MoveableBool(false);
		private readonly MoveableBool IconPuzzleCurrentVisible = new MoveableBool(false);
		private readonly MoveableBool IconPuzzleLockedVisible = new MoveableBool(false);
		/// <summary>
		/// Appended to by SetLevelData and updated every frame in OnUpdatePictureColorGui.
		/// </summary>
		private readonly List<PictureColorGui> PictureColorGuiList = new List<PictureColorGui>();
		/// <summary>
		/// The stars are looked up under Lenta, the SublevelIndex texts under the simple icons, and
		/// PictureCorner and PuzzleImage under PictureCenter, so the prefab hierarchy must match
		/// these paths.
		/// </summary>
		private LevelBoxGui(GameObjectGui parent, Vector2 vposition, ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(LocalizedTextType.None, stateMachine, gameObject)
		{
			Localizer = localizer;
			Lenta = new ImageGui(GetChild("Lenta"));
			Star1 = new ImageGui(Lenta.GetChild("Star1"));
			Star2 = new ImageGui(Lenta.GetChild("Star2"));
			Star3 = new ImageGui(Lenta.GetChild("Star3"));
			IconSimpleCurrent = new ImageGui(GetChild("IconSimpleCurrent"));
			SublevelIndexCurrent = new TextGui(IconSimpleCurrent.GetChild("SublevelIndex"));
			IconSimpleLocked = new ImageGui(GetChild("IconSimpleLocked"));
			SublevelIndexLocked = new TextGui(IconSimpleLocked.GetChild("SublevelIndex"));
			IconBonusCurrent = new ImageGui(GetChild("IconBonusCurrent"));
			IconBonusLocked = new ImageGui(GetChild("IconBonusLocked"));
			IconPuzzleCurrent = new ImageGui(GetChild("IconPuzzleCurrent"));
			IconPuzzleLocked = new ImageGui(GetChild("IconPuzzleLocked"));
			Frame1 = new GameObjectGui(GetChild("Frame1"));
			Frame2 = new GameObjectGui(GetChild("Frame2"));
			Frame3 = new GameObjectGui(GetChild("Frame3"));
			Lock = new ImageGui(GetChild("Lock"));
			PictureCenter = new GameObjectGui(GetChild("PictureCenter"));
			PictureCorner = new GameObjectGui(PictureCenter.GetChild("PictureCorner"));
			PuzzleImage = new ImageGui(PictureCenter.GetChild("PuzzleImage"));
			// Taken from the prefab root; it is the sprite source for SetMosaicImage,
			// SetPuzzleImage and every PictureColorGui.
			SpriteReferenceMono = GameObject.GetComponent<SpriteReferenceMono>();
			// Внутренние объекты
			LentaAnimator = RenderHelper.GetComponentRelyable<Animator>(Lenta.GameObject);
			Star1Animator = RenderHelper.GetComponentRelyable<Animator>(Star1.GameObject);
			Star2Animator = RenderHelper.GetComponentRelyable<Animator>(Star2.GameObject);
			Star3Animator = RenderHelper.GetComponentRelyable<Animator>(Star3.GameObject);
			// Star anchors are separate children of the box, so GetStarPosition does not depend on
			// the animated star objects.
			Star1Position = new GameObjectGui(GetChild("Star1Position"));
			Star2Position = new GameObjectGui(GetChild("Star2Position"));
			Star3Position = new GameObjectGui(GetChild("Star3Position"));
			SetVirtualPosition(vposition);
			SetParent(parent);
		}

		public static LevelBoxGui Create(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObjectGui parent, Index1<SublevelSet> index)
		{
			var gameObject = RenderHelper.CreateGameObject("Gui/LevelBoxGui");
			var position = GetPosition(index);
			return new LevelBoxGui(parent, position, localizer, stateMachine, gameObject);
		}

		private static Vector2 GetPosition(Index1<SublevelSet> index)
		{
			// The internal index is split into row i / 4 and column i % 4, for example index 6
			// gives row 1, column 2; Helper.Interpolate then takes the column with 4 between -710
			// and 710 and the row with 2 between 172 and -360.
			var y = SetInfoHelper.SublevelSet.GetInternalIndex(index) / 4;
			var x = SetInfoHelper.SublevelSet.GetInternalIndex(index) % 4;
			return new Vector2(
			   Helper.Interpolate(x, 4, -710f, 710f),
			   Helper.Interpolate(y, 2, 172f, -360f));
		}
		/// <summary>
		/// Runs with skipProcess true, so a box shows its initial stars and state with no show
		/// animation.
		/// </summary>
		public void Set( SublevelStateType stateType, int starCount, SublevelType type,
			LevelNumber levelNumber)
		{
			LevelNumber = levelNumber;

			SublevelType = type;
			// Exactly one frame is active for Main, Bonus or Puzzle, and none for any other type.
			Frame1.SetActive(type == SublevelType.Main);
			Frame2.SetActive(type == SublevelType.Bonus);
			Frame3.SetActive(type == SublevelType.Puzzle);

			// The same number string fills both index texts and replaces {level_number} in the
			// localized tooltip.
			var number = GameplayHelper.GetSublevelTotalNumber( levelNumber);
			SublevelIndexCurrent.SetText(number);
			SublevelIndexLocked.SetText(number);
			ShowStar(starCount, true);
			SetStateType(stateType, true);
			string localizedText = this.Localizer.GetLocalizedText(LocalizedTextType.Level_box_tooltip);
			localizedText = localizedText.Replace("{level_number}", number);
			SetTooltipText(localizedText);
		}
		/// <summary>
		/// Every fade is stepped before any value is applied, so active state and alpha within a
		/// frame come from the same step.
		/// </summary>
		public override void OnUpdate(float elapse)
		{
			base.OnUpdate(elapse);

			LockVisible.OnUpdate(elapse);
			IconSimpleCurrentVisible.OnUpdate(elapse);
			IconSimpleLockedVisible.OnUpdate(elapse);
			IconBonusCurrentVisible.OnUpdate(elapse);
			IconBonusLockedVisible.OnUpdate(elapse);
			IconPuzzleCurrentVisible.OnUpdate(elapse);
			IconPuzzleLockedVisible.OnUpdate(elapse);
			OnUpdatePictureColorGui(elapse);

			Lock.SetActive(LockVisible.NoZero());
			IconSimpleCurrent.SetActive(IconSimpleCurrentVisible.NoZero());
			IconSimpleLocked.SetActive(IconSimpleLockedVisible.NoZero());
			IconBonusCurrent.SetActive(IconBonusCurrentVisible.NoZero());
			IconBonusLocked.SetActive(IconBonusLockedVisible.NoZero());
			IconPuzzleCurrent.SetActive(IconPuzzleCurrentVisible.NoZero());
			IconPuzzleLocked.SetActive(IconPuzzleLockedVisible.NoZero());
			// Ribbon and stars switch between alpha 0 and 1 with no fade, because their Animators
			// handle the appearance.
			Lenta.SetCanvasGroupAlpha(LentaVisible.CurrnetValue ? 1 : 0);
			Star1.SetCanvasGroupAlpha(Star1Visible.CurrnetValue ? 1 : 0);
			Star2.SetCanvasGroupAlpha(Star2Visible.CurrnetValue ? 1 : 0);
			Star3.SetCanvasGroupAlpha(Star3Visible.CurrnetValue ? 1 : 0);
			// The lock and the bonus and puzzle icons fade through a white colour's alpha, while
			// the simple icons fade through their canvas group.
			Lock.SetColor(RenderHelper.WhiteColor(LockVisible.ValueFloat));
			IconSimpleCurrent.SetCanvasGroupAlpha(IconSimpleCurrentVisible.ValueFloat);
			IconSimpleLocked.SetCanvasGroupAlpha(IconSimpleLockedVisible.ValueFloat);
			IconBonusCurrent.SetColor(RenderHelper.WhiteColor(IconBonusCurrentVisible.ValueFloat));
			IconBonusLocked.SetColor(RenderHelper.WhiteColor(IconBonusLockedVisible.ValueFloat));
			IconPuzzleCurrent.SetColor(RenderHelper.WhiteColor(IconPuzzleCurrentVisible.ValueFloat));
			IconPuzzleLocked.SetColor(RenderHelper.WhiteColor(IconPuzzleLockedVisible.ValueFloat));
		}
		private void OnUpdatePictureColorGui(float elapse)
		{
			Time += elapse;
			foreach (var pictureColorGui in PictureColorGuiList)
			{
				pictureColorGui.OnUpdate( Time,Over);
			}
		}

		public void ShowStar(int starCount, bool skipProcess)
		{
			// A sublevel whose index equals GameplayHelper.PuzzleSubevelIndex never shows ribbon
			// or stars. Otherwise starCount 2 sets ribbon, Star1 and Star2 true and Star3 false,
			// and starCount 0 or less hides all of them.
			bool isNotPuzzle = LevelNumber.Sublevel != GameplayHelper.PuzzleSubevelIndex;
			LentaVisible.Set(isNotPuzzle && starCount > 0);
			Star1Visible.Set(isNotPuzzle && starCount >= 1);
			Star2Visible.Set(isNotPuzzle && starCount >= 2);
			Star3Visible.Set(isNotPuzzle && starCount >= 3);

			// The instant path sends ShowInstantly to each currently visible item; hidden items
			// get no trigger and are hidden only through alpha 0 in OnUpdate.
			if (skipProcess)
			{ // обработанное сразу
				if (LentaVisible.CurrnetValue)
				{
					AnimatorHelper.SetTrigger(LentaAnimator, AnimationTriggerType.ShowInstantly);
				}
				if (Star1Visible.CurrnetValue)
				{
					AnimatorHelper.SetTrigger(Star1Animator, AnimationTriggerType.ShowInstantly);
				}
				if (Star2Visible.CurrnetValue)
				{
					AnimatorHelper.SetTrigger(Star2Animator, AnimationTriggerType.ShowInstantly);
				}
				if (Star3Visible.CurrnetValue)
				{
					AnimatorHelper.SetTrigger(Star3Animator, AnimationTriggerType.ShowInstantly);
				}
			}
			else // обработанное с анимацией
			{
				// The animated path sends Show only to flags whose BecomeTrue returns true.
				if (LentaVisible.BecomeTrue())
				{
					AnimatorHelper.SetTrigger(LentaAnimator, AnimationTriggerType.Show);
				}
				if (Star1Visible.BecomeTrue())
				{
					AnimatorHelper.SetTrigger(Star1Animator, AnimationTriggerType.Show);
				}
				if (Star2Visible.BecomeTrue())
				{
					AnimatorHelper.SetTrigger(Star2Animator, AnimationTriggerType.Show);
				}
				if (Star3Visible.BecomeTrue())
				{
					AnimatorHelper.SetTrigger(Star3Animator, AnimationTriggerType.Show);
				}
			}
		}

		/// <summary>
		/// For Locked or Unlocked, at most one of the six icons is set true, chosen by the stored
		/// SublevelType. A state that is neither shows no icon and no lock but still counts as
		/// available, since only Locked disables the button.
		/// </summary>
		public void SetStateType(SublevelStateType stateType, bool skipProcess)
		{
			LockVisible.Set(stateType == SublevelStateType.Locked, skipProcess);
			IconSimpleCurrentVisible.Set( this.SublevelType == SublevelType.Main&& stateType == SublevelStateType.Unlocked, skipProcess);
			IconSimpleLockedVisible.Set(this.SublevelType == SublevelType.Main && stateType == SublevelStateType.Locked, skipProcess);
			IconBonusCurrentVisible.Set(this.SublevelType == SublevelType.Bonus && stateType == SublevelStateType.Unlocked, skipProcess);
			IconBonusLockedVisible.Set(this.SublevelType == SublevelType.Bonus && stateType == SublevelStateType.Locked, skipProcess);
			IconPuzzleCurrentVisible.Set(this.SublevelType == SublevelType.Puzzle&& stateType == SublevelStateType.Unlocked, skipProcess);
			IconPuzzleLockedVisible.Set(this.SublevelType == SublevelType.Puzzle && stateType == SublevelStateType.Locked, skipProcess);
			base.SetAvailable(stateType != SublevelStateType.Locked);
		}
		/// <summary>
		/// Valid star numbers are 1 to 3; any other value throws a plain Exception.
		/// </summary>
		public Vector3 GetStarPosition(int star)
		{
			switch (star)
			{
				case 1: return Star1Position.GetWorldPosition();
				case 2: return Star2Position.GetWorldPosition();
				case 3: return Star3Position.GetWorldPosition();
				default:throw new Exception();
			}
		}
		public void SetMosaicImage()
		{		
			// When no sprite is found, the current PuzzleImage sprite stays in place, but the
			// image is still activated.
			var sprite = SpriteReferenceMono.GetSpriteIfExist(string.Format("mosaic_art_{0}_{1}",
				Helper.Digit2(LevelNumber.Level.Value),
				Helper.Digit2(LevelNumber.Sublevel.Value)));
			if (sprite != null)
			{
				PuzzleImage.SetSprite(sprite);
			}
			PuzzleImage.SetActive(true);
		}
		public void SetPuzzleImage()
		{
			// Uses GetSprite rather than GetSpriteIfExist, and the name depends only on the level,
			// not the sublevel.
			PuzzleImage.SetSprite(SpriteReferenceMono.GetSprite(
				string.Format("puzzle_{0}_small",
					Helper.Digit2(LevelNumber.Level.Value))));
			PuzzleImage.SetActive(true);
		}
		/// <summary>
		/// Hides PuzzleImage so only the cell picture shows, then creates a PictureColorGui under
		/// PictureCorner for each non-empty cell, using the palette slot that the cell's colour
		/// indexes.
		/// </summary>
		public void SetLevelData(LevelData levelData)
		{
			PuzzleImage.SetActive(false);
			foreach (var position in levelData.CellColor.TraverseIndex())
			{
				if (GameplayHelper.NotEmptyColor(levelData.CellColor[position]))
				{
					var paletteSlot =levelData.ColorCrystalArray[levelData.CellColor[position]];
					var pictureColorGui = PictureColorGui.Create(
							 SpriteReferenceMono,
							   paletteSlot,
							   PictureCorner, position);
					PictureColorGuiList.Add(pictureColorGui);
				}
			}
			// Shifts the corner left by half the column span and up by half the row span, in units
			// of 10; for example 5 columns and 3 rows give (-20, 10).
			PictureCorner.SetVirtualPosition(
				  new Vector2(
				  -(levelData.LevelGrid.ColumnCount - 1) / 2f,
				  (levelData.LevelGrid.RowCount - 1) / 2f)
				  * 10);
			// Scale is inversely proportional to grid size, for example 10 columns and 8 rows give
			// 2.9 by 2.9.
			PictureCenter.SetScale(
				29f / levelData.LevelGrid.ColumnCount,
				23.2f / levelData.LevelGrid.RowCount);
		}
	}
}
