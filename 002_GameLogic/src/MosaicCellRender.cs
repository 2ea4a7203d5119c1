/*
 * Draws one mosaic grid cell as five objects under the grid object: an empty tile, a colour
 * crystal, a dot, a second empty tile carried behind a moving dot, and a mistake mark. The board
 * switches the cell with SetEmpty, SetColor, SetDot, SetDotMistake, the BlastMove methods and
 * ShowEmptyCell, which change the active objects and start animators. OnUpdate must run every
 * frame: it advances each animator and places, scales and rotates the objects. One trail follows a
 * blast move and is detached, then destroyed after a delay.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    // This is a game-specific render for MosaicCell.
    public class MosaicCellRender : IRender
    {
        private readonly ResourceReferenceManager ResourceReferenceManager;
        private readonly MosaicEyeController MosaicEyeController;
        private readonly GameObject CellEmptyGameObject, CellDotEmptyGameObject, CellEmptySpecularGameObject;
        private readonly SpriteRenderer CellEmptySpecularSpriteRenderer;
        private readonly GameObject CellColorGameObject, CellColorSpecularGameObject, CellColorShadowGameObject;
        private readonly SpriteRenderer CellColorSpecularSpriteRenderer;
        private readonly GameObject CellDotGameObject;
        private readonly GameObject CellMistakeGameObject;
        public readonly Index2<LevelGrid> CellCoord;
        /// <summary>
        /// Resting local positions, all at this cell's grid position but each with its own depth
        /// (0, 1, 0.5 and 0.6 passed to GridHelper) so the layers stack; OnUpdate adds the shift or
        /// shake offset to these.
        /// </summary>
        private readonly Vector3 CurrentPositionEmpty, CurrentPositionColor, CurrentPositionDot, CurrentPositionMistake;
        private readonly SpriteRenderer CellEmptySpriteRenderer, CellDotSpriteRenderer, CellMistakeSpriteRenderer;
        /// <summary>
        /// Fade of the empty tile; it starts false and is set true only once the ShowEmptyCell
        /// timeout finishes.
        /// </summary>
        private readonly MoveableBool Visible = new MoveableBool(false);
        /// <summary>
        /// VersionFloat01 values let OnUpdate write a sprite colour only on a frame where the value
        /// actually changed.
        /// </summary>
        private VersionFloat01 EmptyVisible = default(VersionFloat01), DotVisible = default(VersionFloat01);
        private VersionFloat01 EmptySpecularAlpha = new VersionFloat01(0), ColorSpecularAlpha = new VersionFloat01(0);
        /// <summary>
        /// The timeout animator delays the empty tile's appearance; the animators below drive its
        /// grow-in, the hide shrink, the show pop, the blast move and the group-completion specular
        /// pulse.
        /// </summary>
        private readonly SimpleAnimator ShowEmptyTimeoutAnimator = new SimpleAnimator(1);
        private readonly SimpleAnimator ShowEmptyAnimator = new SimpleAnimator(1);
        private readonly SimpleAnimator HideAnimator = new SimpleAnimator(1);
        private readonly SimpleAnimator ShowAnimator = new SimpleAnimator(0.3f);
        public readonly SimpleAnimator BlastMoveAnimator = new SimpleAnimator(1.5f);
        private readonly SimpleAnimator GroupCompletionAnimator = new SimpleAnimator(1);
        /// <summary>
        /// The single trail object; CreateTrail gives it a fresh instance and DestroyTrail detaches
        /// it.
        /// </summary>
        public GameObject TrailGameObject;
        /// <summary>
        /// Offset in cell units that the empty tile starts from during its grow-in; set by
        /// ShowEmptyCell.
        /// </summary>
        private Vector2 ShowEmptyShift;

        // Render doesn't know actual cell state!
        // It only uses this data for representation.
        // The board controls the data.
        private Color Color;
        /// <summary>
        /// Side direction of a blast move; OnUpdate scales it by 7 and weights it by Impulse of the
        /// move's progress.
        /// </summary>
        private Vector3 BlastVector;
        private Vector3 BlastMoveStartPosition;
        /// <summary>
        /// Current visual of the cell; it picks the show-pop scale, the trail's parent and whether
        /// HideDot acts.
        /// </summary>
        private enum StateType { Unknown, Color, Dot, DotMistake }
        private StateType State;

        /// <summary>
        /// Creates all five objects once, parented to the grid object at their resting positions
        /// with scale 1; only the empty tile starts active, and the others wait for a Set or
        /// BlastMove call.
        /// </summary>
        public MosaicCellRender(ResourceReferenceManager resourceReferenceManager, Index2<LevelGrid> cellCoord, MosaicEyeController mosaicEyeController, GameObject gridGameObject)
        {
            ResourceReferenceManager = resourceReferenceManager;
            MosaicEyeController = mosaicEyeController;
            CellCoord = cellCoord;

            CurrentPositionEmpty = GridHelper.ToVector3Local(CellCoord, 0);
            CellEmptyGameObject = RenderHelper.CreateGameObject("Gameplay/CellEmptyPref");
            CellEmptyGameObject.transform.SetParent(gridGameObject.transform);
            CellEmptyGameObject.transform.localPosition = CurrentPositionEmpty;
            CellEmptyGameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CellEmptySpecularGameObject = RenderHelper.GetChild(CellEmptyGameObject, "CellEmptySpecular");
            CellEmptySpecularSpriteRenderer = CellEmptySpecularGameObject.GetComponent<SpriteRenderer>();

            CurrentPositionDot = GridHelper.ToVector3Local(CellCoord, 0.5f);
            CurrentPositionColor = GridHelper.ToVector3Local(CellCoord, 1);
            CurrentPositionMistake = GridHelper.ToVector3Local(CellCoord, 0.6f);

            CellColorGameObject = RenderHelper.CreateGameObject("Gameplay/CellColorPref");
            CellColorGameObject.transform.SetParent(gridGameObject.transform);
            CellColorGameObject.transform.localPosition = CurrentPositionColor;
            CellColorGameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CellColorGameObject.SetActive(false);
            CellColorSpecularGameObject = RenderHelper.GetChild(CellColorGameObject, "CellColorSpecular");
            CellColorSpecularSpriteRenderer = CellColorSpecularGameObject.GetComponent<SpriteRenderer>();
            CellColorShadowGameObject = RenderHelper.GetChild(CellColorGameObject, "ColorCrystalShadow");

            CellDotGameObject = RenderHelper.CreateGameObject("Gameplay/CellDotPref");
            CellDotGameObject.transform.SetParent(gridGameObject.transform);
            CellDotGameObject.transform.localPosition = CurrentPositionDot;
            CellDotGameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CellDotGameObject.SetActive(false);
            CellDotSpriteRenderer = CellDotGameObject.GetComponent<SpriteRenderer>();

            // Dot background is the same as cell empty
            CellDotEmptyGameObject = RenderHelper.CreateGameObject("Gameplay/CellEmptyPref");
            CellDotEmptyGameObject.transform.SetParent(gridGameObject.transform);
            CellDotEmptyGameObject.transform.localPosition = CurrentPositionEmpty;
            CellDotEmptyGameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CellDotEmptyGameObject.SetActive(false);

            CellMistakeGameObject = RenderHelper.CreateGameObject("Gameplay/CellMistakePref");
            CellMistakeGameObject.transform.SetParent(gridGameObject.transform);
            CellMistakeGameObject.transform.localPosition = CurrentPositionMistake;
            CellMistakeGameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CellMistakeGameObject.SetActive(false);
            CellMistakeSpriteRenderer = CellMistakeGameObject.GetComponent<SpriteRenderer>();

            CellEmptySpriteRenderer = CellEmptyGameObject.GetComponent<SpriteRenderer>();
        }

        public bool Destroyed { get; private set; }
        /// <summary>
        /// Advances every animator by elapse and then applies them. shift is an offset in cell
        /// units, converted by SceneHierarchy. The colour, dot and mistake objects get one
        /// animation per frame, in this priority: hide, show, blast move, then the resting layout.
        /// </summary>
        public void OnUpdate(float time, float elapse, Vector2 shift, bool shake)
        {
            // Each cell shakes differently because GetShakeShift seeds its sine waves from the
            // cell coordinates.
            if (shake)
                shift += GetShakeShift(CellCoord, time);

            ShowEmptyTimeoutAnimator.OnUpdate(elapse);
            ShowEmptyAnimator.OnUpdate(elapse);
            ShowAnimator.OnUpdate(elapse);
            HideAnimator.OnUpdate(elapse);
            BlastMoveAnimator.OnUpdate(elapse);
            GroupCompletionAnimator.OnUpdate(elapse);

            // The empty tile's alpha is its own fade times the eye controller's visibility, while
            // dots and mistake marks follow the eye controller alone.
            Visible.OnUpdate(elapse);
            EmptyVisible.Set(Visible.ValueFloat * MosaicEyeController.Visible);
            DotVisible.Set(MosaicEyeController.Visible);
            // Colours are pushed to the renderers only when the value changed, so unchanged frames
            // write nothing.
            if (EmptyVisible.Changed)
                CellEmptySpriteRenderer.color = RenderHelper.WhiteColor(EmptyVisible.CurrnetValue);
            if (DotVisible.Changed)
            {
                CellDotSpriteRenderer.color = RenderHelper.WhiteColor(DotVisible.CurrnetValue);
                CellMistakeSpriteRenderer.color = RenderHelper.WhiteColor(DotVisible.CurrnetValue);
            }

            var vectorShift = SceneHierarchy.CellCoordShiftToVector3Global(shift);

            // When the ShowEmptyCell timeout reports Finished, the grow-in starts and the tile
            // begins to fade in.
            if (ShowEmptyTimeoutAnimator.Finished)
            {
                ShowEmptyAnimator.Start();
                Visible.Set(true);
            }

            // During the grow-in the tile is offset along ShowEmptyShift by (1 - Progress).Slow()
            // * 0.3 cells and scaled from 0.5 to 1; the shift and shake are not applied until it
            // ends.
            if (ShowEmptyAnimator.InProgress)
            {
                float shiftFactor = (1 - ShowEmptyAnimator.Progress).Slow() * 0.3f;
                Vector3 shiftPosition = GridHelper.ToVector3Local(CellCoord.Row + shiftFactor * ShowEmptyShift.x, CellCoord.Column + shiftFactor * ShowEmptyShift.y, 0);
                float scale = ShowEmptyAnimator.Progress.Interpolate(0.5f, 1);
                CellEmptyGameObject.transform.localPosition = shiftPosition;
                CellEmptyGameObject.transform.localScale = RenderHelper.FloatToScale(scale);
            }
            else
                CellEmptyGameObject.transform.localPosition = CurrentPositionEmpty + vectorShift;

            // After DestroyTrail the detached trail lives for one more second of accumulated
            // elapse and is then destroyed.
            if (NeedDestroyTrail)
            {
                TrailDestroyTimer -= elapse;
                if (TrailDestroyTimer < 0 && TrailGameObject != null)
                    RenderHelper.DestroyGameObject(TrailGameObject);
            }

            // Hiding shrinks the colour, dot and mistake objects from 1 to 0 and takes priority
            // over every other animation.
            if (HideAnimator.InProgress)
            {
                float scale = HideAnimator.Progress.Slow().Interpolate(1, 0);
                CellColorGameObject.transform.localScale = RenderHelper.FloatToScale(scale);
                CellDotGameObject.transform.localScale = RenderHelper.FloatToScale(scale);
                CellMistakeGameObject.transform.localScale = RenderHelper.FloatToScale(scale);
            }
            else
            if (ShowAnimator.InProgress)
            {
                // Colour crystals and mistake marks pop from 1.2 down to 1, while a dot instead
                // grows from 0 to 1.
                float scale = ShowAnimator.Progress.Slow().Interpolate(1.2f, 1);
                if (State== StateType.Dot)
                    scale = ShowAnimator.Progress.Slow().Interpolate(0, 1);

                CellColorGameObject.transform.localScale = RenderHelper.FloatToScale(scale);

                CellDotGameObject.transform.localScale = RenderHelper.FloatToScale(scale);

                CellMistakeGameObject.transform.localScale = RenderHelper.FloatToScale(scale);

            }
            else
            if (BlastMoveAnimator.InProgress)
            {
                // Neighbouring cells spin opposite ways: row 2, column 3 gives 5 % 2 == 1, so +1
                // and a turn from 0 to 360 degrees; row 2, column 2 gives -1 and a turn to -360.
                int spinDirection = (CellCoord.Column + CellCoord.Row) % 2 == 1 ? 1 : -1;
                float angle = BlastMoveAnimator.Progress * 360 * spinDirection;
                Quaternion rotation = Quaternion.Euler(0, 0, angle);
                float scale = BlastMoveAnimator.Progress.Impulse().Interpolate(1, 2);
                // The path runs straight from the source cell to this cell's colour position,
                // pushed sideways by BlastVector * 7 and by a per-cell spiral, both weighted by
                // Impulse of progress.
                Vector3 position = RenderHelper.Interpolate(BlastMoveAnimator.Progress, BlastMoveStartPosition, CurrentPositionColor)
                                   + new Vector3(0, 0, -1)
                                    // spread in the side direction
                                    + BlastMoveAnimator.Progress.Impulse() * BlastVector * 7
                                    // spiral in (swim) around the point
                                    + Spiral(BlastMoveAnimator.Progress, 1, CellCoord);
                // Depth is then fixed at -4.2 for the whole move, whatever the sum gave.
                position.z = -4.2f;

                CellColorGameObject.transform.localPosition = position;
                var scaleV = RenderHelper.FloatToScale(scale);
                CellColorGameObject.transform.localScale = scaleV;
                CellColorGameObject.transform.localRotation = rotation;

                CellDotGameObject.transform.localPosition = position;
                CellDotGameObject.transform.localScale = scaleV;
                CellDotGameObject.transform.localRotation = rotation;

                // The dot background travels with the dot, 0.1 further along z, with the same
                // scale and spin.
                CellDotEmptyGameObject.transform.localPosition = position + new Vector3(0, 0, 0.1f);
                CellDotEmptyGameObject.transform.localScale = scaleV;
                CellDotEmptyGameObject.transform.localRotation = rotation;

                // At the end the trail is detached to fade out, the dot background is hidden and
                // the colour shadow, turned off by BlastMoveColor, is shown again.
                if(BlastMoveAnimator.Finished)
                {
                    DestroyTrail();
                    CellDotEmptyGameObject.SetActive(false);
                    CellColorShadowGameObject.SetActive(true);
                }
            }
            else
            {
                // Resting layout: objects sit at their resting positions plus the shift, tilted by
                // the shake angle only while shaking; scale is left as the last animation set it.
                Quaternion rotation = Quaternion.Euler(0, 0, shake ? GetShakeRotation(CellCoord, time) : 0);
                Vector3 position = vectorShift;
                CellColorGameObject.transform.localPosition = CurrentPositionColor + position;
                CellDotGameObject.transform.localPosition = CurrentPositionDot + position;
                CellMistakeGameObject.transform.localPosition = CurrentPositionMistake + position;

                CellColorGameObject.transform.localRotation = rotation;
                CellDotGameObject.transform.localRotation = rotation;
                CellMistakeGameObject.transform.localRotation = rotation;
            }
        }
        /// <summary>
        /// Returns a point on a circle whose angle runs from 0 to direction * pi as progress goes
        /// from 0 to 1, with radius Impulse(progress) * amplitude.
        /// </summary>
        public static Vector3 Spiral(float progress, float amplitude, Index2<LevelGrid> cellCoord)
        {
            // We use several spiral directions, to create some asymmetrical variety
            int direction = Helper.Mod(cellCoord.Row * 3 + cellCoord.Column * 2 + 4, 9) - 4;

            // For row 1, column 2: 3 + 4 + 4 = 11, Mod 9 gives 2, so direction is -2 and the angle
            // sweeps one full turn to -2 pi; a direction of 0 keeps the angle fixed.
            return new Vector3(Mathf.Cos(progress * direction * Mathf.PI), Mathf.Sin(progress * direction * Mathf.PI), 0) 
                * progress.Impulse() * amplitude;
        }
        /// <summary>
        /// Shake tilt in degrees, between -10 and 10, oscillating over time; the seed (row * 10 +
        /// column * 2, e.g. 14 for row 1, column 2) shifts the phase per cell.
        /// </summary>
        public static float GetShakeRotation(Index2<LevelGrid> cellCoord, float time)
        {
            float seed = cellCoord.Row * 10 + cellCoord.Column * 2;
            return 10 * Mathf.Sin(time * 40 + seed);
        }
        /// <summary>
        /// Shake offset in cell units, at most 0.03 on each axis, with different frequencies and
        /// seeds for x and y so the two axes do not move in step.
        /// </summary>
        public static Vector2 GetShakeShift(Index2<LevelGrid> cellCoord, float time)
        {
            float xseed = cellCoord.Row * 10 + cellCoord.Column * 2;
            float yseed = cellCoord.Row * 9 + cellCoord.Column * 3;
            return new Vector2(Mathf.Sin(time * 45 + xseed), Mathf.Sin(time * 60 + yseed)) * 0.03f;
        }
        // *********************************************************************

        public void Destroy()
        {
            // All five objects are destroyed here; the Destroyed flag stops a second call from
            // destroying them again.
            if (!Destroyed)
            {
                RenderHelper.DestroyGameObject(CellEmptyGameObject);
                RenderHelper.DestroyGameObject(CellColorGameObject);
                RenderHelper.DestroyGameObject(CellDotGameObject);
                RenderHelper.DestroyGameObject(CellDotEmptyGameObject);
                RenderHelper.DestroyGameObject(CellMistakeGameObject);
                Destroyed = true;
            }
        }

        /// <summary>
        /// Hides every object except the empty tile and clears State, so a later HideDot does
        /// nothing; animators and transforms are left as they are.
        /// </summary>
        public void SetEmpty()
        {
            State = StateType.Unknown;
            CellColorGameObject.SetActive(false);
            CellDotGameObject.SetActive(false);
            CellDotEmptyGameObject.SetActive(false);
            CellMistakeGameObject.SetActive(false);
        }
        /// <summary>
        /// Starts the shrink only when a dot or mistake mark is shown; State itself is not changed
        /// here.
        /// </summary>
        public void HideDot()
        {
            if (State == StateType.Dot || State == StateType.DotMistake)
               HideAnimator.Start();
        }

        /// <summary>
        /// Shows a colour crystal with the palette slot's sprite; color is stored only to tint a
        /// later trail. The closing OnUpdate, with zero elapse and no shake, applies the new layout
        /// at once without advancing any animator.
        /// </summary>
        public void SetColor(Index1<PaletteSlot> paletteSlotIndex, bool animation, bool playSound, Color color)
        {
            Color = color;
            State = StateType.Color;
            
            CellColorGameObject.GetComponent<SpriteRenderer>().sprite = ResourceReferenceManager.GetCrystalSprite(paletteSlotIndex);

            if (animation)
                ShowAnimator.Start();
            if (playSound)
                GameLogic.SoundManager.Instance.Play(SoundType.ColorMosaicPositive);

            CellColorGameObject.SetActive(true);
            CellColorShadowGameObject.SetActive(true);
            CellDotGameObject.SetActive(false);
            CellDotEmptyGameObject.SetActive(false);
            CellMistakeGameObject.SetActive(false);

            OnUpdate(0, 0, Vector2.zero, false);
        }
        /// <summary>
        /// Same pattern as SetColor, but for a dot and with its own sound.
        /// </summary>
        public void SetDot(bool animation, bool playSound)
        {
            State = StateType.Dot;

            if (animation)
                ShowAnimator.Start();
            if (playSound)
                GameLogic.SoundManager.Instance.Play(SoundType.DotMosaicPositive);

            CellColorGameObject.SetActive(false);
            CellDotGameObject.SetActive(true);
            CellDotEmptyGameObject.SetActive(false);
            CellMistakeGameObject.SetActive(false);

            OnUpdate(0, 0, Vector2.zero, false);
        }
        /// <summary>
        /// Shows the mistake mark in place of every other object; this call plays no sound.
        /// </summary>
        public void SetDotMistake(bool animation)
        {
            State = StateType.DotMistake;

            if (animation)
                ShowAnimator.Start();

            CellColorGameObject.SetActive(false);
            CellDotGameObject.SetActive(false);
            CellDotEmptyGameObject.SetActive(false);
            CellMistakeGameObject.SetActive(true);

            OnUpdate(0, 0, Vector2.zero, false);
        }

        // FX *********************************************************************
        public BlastMoveFxObject BlastMoveColor(Index2<LevelGrid> fromCellCoord, Index1<PaletteSlot> paletteSlotIndex, Color color, Vector3 blastVector)
        {
            // Flies a colour crystal in from fromCellCoord. State must be set before CreateTrail,
            // because the trail's parent is chosen from it. The shadow stays off until the move
            // ends.
            Color = color;
            State = StateType.Color;

            BlastMoveStartPosition = GridHelper.ToVector3Local(fromCellCoord, 1);
            BlastVector = blastVector;

            CellColorGameObject.GetComponent<SpriteRenderer>().sprite = ResourceReferenceManager.GetCrystalSprite(paletteSlotIndex);
            BlastMoveAnimator.Start();

            CellColorGameObject.SetActive(true);
            CellColorShadowGameObject.SetActive(false);
            CellDotGameObject.SetActive(false);
            CellDotEmptyGameObject.SetActive(false);
            CellMistakeGameObject.SetActive(false);

            CreateTrail();
            OnUpdate(0, 0, Vector2.zero, false);

            return new BlastMoveFxObject(this);
        }
        public BlastMoveFxObject BlastMoveDot(Index2<LevelGrid> fromCellCoord, Vector3 blastVector)
        {
            // Like BlastMoveColor but for a dot; the dot background travels with it, and the trail
            // is tinted white through this colour.
            Color = new Color(1, 1, 1, 1);
            State = StateType.Dot;

            BlastMoveStartPosition = GridHelper.ToVector3Local(fromCellCoord, 1);
            BlastMoveAnimator.Start();
            BlastVector = blastVector;

            CellColorGameObject.SetActive(false);
            CellDotGameObject.SetActive(true);
            CellDotEmptyGameObject.SetActive(true);
            CellMistakeGameObject.SetActive(false);

            CreateTrail();
            OnUpdate(0, 0, Vector2.zero, false);

            return new BlastMoveFxObject(this);
        }

        /// <summary>
        /// While a group-completion pulse runs, it overrides the given alpha with Impulse of the
        /// pulse's progress; the empty tile's specular is held at 0. Only changed values reach the
        /// renderers.
        /// </summary>
        public void SetColorSpecularAlpha(float colorSpecularAlpha)
        {
            EmptySpecularAlpha.Set(0);

            if (GroupCompletionAnimator.InProgress)
                ColorSpecularAlpha.Set(GroupCompletionAnimator.Progress.Impulse());
            else
                ColorSpecularAlpha.Set(colorSpecularAlpha);

            if (ColorSpecularAlpha.Changed)
                CellColorSpecularSpriteRenderer.color = RenderHelper.WhiteColor(ColorSpecularAlpha.CurrnetValue);
            if (EmptySpecularAlpha.Changed)
                CellEmptySpecularSpriteRenderer.color = RenderHelper.WhiteColor(EmptySpecularAlpha.CurrnetValue);
        }

        private float TrailDestroyTimer = 0;
        private bool NeedDestroyTrail = false;
        /// <summary>
        /// Detaches the trail from the moving object so it stays where it is, and arms the
        /// one-second timer that OnUpdate counts down.
        /// </summary>
        private void DestroyTrail()
        {
            TrailDestroyTimer = 1;
            NeedDestroyTrail = true;
            if (TrailGameObject != null)
                TrailGameObject.transform.SetParent(null);
        }

        /// <summary>
        /// Only one trail exists at a time. It is attached to whichever object is moving: colour or
        /// dot. A trail still fading from the last move goes now, so each move gets its own.
        /// </summary>
        private void CreateTrail()
        {
            if (NeedDestroyTrail)
            {
                RenderHelper.DestroyGameObject(TrailGameObject);
                TrailGameObject = null;
                NeedDestroyTrail = false;
            }
            if (TrailGameObject == null)
            {
                TrailGameObject = RenderHelper.CreateGameObject("Forge3d/trail_017_instance");
                if (State == StateType.Color)
                    TrailGameObject.transform.SetParent(CellColorGameObject.transform);
                else
                    TrailGameObject.transform.SetParent(CellDotGameObject.transform);
                // The new trail sits 1.1 along z from its parent and is tinted with the cell's
                // Color through the material's _TintColor property.
                TrailGameObject.transform.localPosition = new Vector3(0, 0, 1.1f);
                TrailGameObject.transform.localRotation = Quaternion.identity;
                var trailRenderer = TrailGameObject.GetComponent<TrailRenderer>();
                trailRenderer.material.SetColor("_TintColor", Color);
            }
        }
        /// <summary>
        /// The pulse is advanced by OnUpdate and applied through SetColorSpecularAlpha.
        /// </summary>
        public void StartGroupCompletionSpecular()
        {
            GroupCompletionAnimator.Start();
        }

        /// <summary>
        /// Schedules the empty tile to grow in after timeout, starting offset by shift; OnUpdate
        /// takes over when the timeout finishes.
        /// </summary>
        public void ShowEmptyCell(Vector2 shift, float timeout)
        {
            ShowEmptyTimeoutAnimator.Start(timeout);
            ShowEmptyShift = shift;
        }
    }
}
