/*
 * Lays out a vertical list of score widgets relative to a draggable container and keeps that list
 * inside a fixed-height view band. A drag carousel drives it through IMoveable. MoveAbsolute
 * shifts the container while dragging, and OnStoppedMoving springs it back into bounds or onto the
 * item grid. Both paths end in UpdatePositions, which places every item by its distance from
 * SelfIndex and folds items that cross the band edges. The list controller fills Items, sets
 * SelfIndex and CanShowCount, and calls SpringToItem.
 */
namespace Assets.Scripts.Scenes.ExternalGameOverScene
{
    using System.Collections.Generic;

    using Assets.Scripts.Scenes.ExternalGameOverScene.Borders;
    using Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel;

    using Carousel;

    using UnityEngine;

    using Quaternion = UnityEngine.Quaternion;
    using Vector3 = UnityEngine.Vector3;

    public class LeadearboadScrollView : MonoBehaviour, IMoveable
    {
        #region Public Fields

        public DragCarousel DragCarousel;

        public Transform MovableObject;

        /// <summary>
        /// Vertical spacing between item centres, and also the grid step used when snapping.
        /// </summary>
        public float Interval;

        /// <summary>
        /// Height of the visible band, which is centred on zero; Awake turns it into viewTopBorder
        /// and viewBottomBorder.
        /// </summary>
        public float Height;

        public TopBorder TopBorder;

        public BottomBorder BottomBorder;

        /// <summary>
        /// Index of the item that sits exactly at the container's position; -1 means the list is
        /// cleared and UpdatePositions does nothing.
        /// </summary>
        public int SelfIndex;

        #endregion

        #region Fields

        private float viewTopBorder;

        private float viewBottomBorder;

        /// <summary>
        /// Spring helper on MovableObject, fetched lazily. While it is enabled a spring is in
        /// flight, and bound corrections are skipped.
        /// </summary>
        private LeaderboardSpringPosition sp;

        #endregion

        #region Properties

        public Transform ContainerTransform
        {
            get
            {
                return MovableObject;
            }
        }

        /// <summary>
        /// Number of whole items that fit in Height, set by the controller. It is used for the fit
        /// test, end clamping and the half-interval offset for even counts.
        /// </summary>
        public int CanShowCount { get; set; }

        #endregion

        #region  Methods

        /// <summary>
        /// Registers as the carousel's moveable target so drags arrive in MoveAbsolute. The band is
        /// symmetric, so Height 500 gives borders +250 and -250.
        /// </summary>
        private void Awake()
        {
            this.DragCarousel.Carousel.Moveable = this;
            this.viewTopBorder = this.Height / 2f;
            this.viewBottomBorder = -this.Height / 2f;
            this.DragCarousel.Carousel.OnStoppedMoving += this.OnStoppedMoving;
            this.DragCarousel.Carousel.OnDragStarted += this.onDragStarted;
        }

        private void onDragStarted()
        {
            if (this.Items.Count == 0)
            {
                return;
            }
            // Flags TopBorder for a full reload when the first item's top is at or below the band
            // top; the next line OR-s in the case where its bottom is at or above the band bottom.
            this.TopBorder.NeedReloadAll = this.Items[0].ImTopBorder <= this.viewTopBorder;
            this.TopBorder.NeedReloadAll |= this.Items[0].ImBottomBorder >= this.viewBottomBorder;
        }

        public void OnStoppedMoving()
        {
            if (this.Items.Count == 0)
            {
                return;
            }
            float shift = this.getBoundShift();
            this.sp = this.sp ?? this.MovableObject.GetComponent<LeaderboardSpringPosition>();
            // Skipped while a spring is already running, so a stop during a spring does not
            // restart it; a zero shift means the list is already settled.
            if (this.sp == null || !this.sp.enabled)
            {
                if (Mathf.Abs(shift) > float.Epsilon)
                {
                    // Momentum is cleared so the carousel does not keep pushing against the
                    // spring.
                    this.DragCarousel.Carousel.CurrentMomentum = Vector3.zero;
                    this.springToPosition(this.MovableObject.transform.localPosition + Vector3.up * shift);
                }
            }
        }

        /// <summary>
        /// Returns how far the container must move vertically to settle, checking the top edge
        /// first, then the bottom edge, then the nearest grid step.
        /// </summary>
        private float getBoundShift()
        {
            if (this.Items.Count == 0)
            {
                return this.viewTopBorder;
            }
            // When the first item starts below the band top, or all items fit, the first item's
            // top is aligned to the band top.
            if (this.Items[0].ImTopBorder < this.viewTopBorder || this.Items.Count <= this.CanShowCount)
            {
                return this.viewTopBorder - this.Items[0].ImTopBorder;
            }
            // Otherwise, if the last item ends above the band bottom, its bottom is aligned to the
            // band bottom.
            if (this.Items[this.Items.Count - 1].ImBottomBorder > this.viewBottomBorder)
            {
                return this.viewBottomBorder - this.Items[this.Items.Count - 1].ImBottomBorder;
            }
            // Snaps to a multiple of Interval, shifted by half an interval when CanShowCount is
            // even. With Interval 100 and an odd count, y 130 gives remainder 30 and shift -30,
            // while y 170 gives remainder 70 and shift +30, landing on 100 and 200.
            float res = this.MovableObject.localPosition.y + ((this.CanShowCount + 1) % 2) * this.Interval / 2;
            // Remainders above half an interval round away from zero; the rest round toward zero.
            if (Mathf.Abs(res) % this.Interval > this.Interval / 2)
            {
                return Mathf.Sign(res) * (this.Interval - Mathf.Abs(res) % this.Interval);
            }
            return -Mathf.Sign(res) * (Mathf.Abs(res) % this.Interval);
        }

        /// <summary>
        /// UpdatePositions is passed as the per-frame callback so item layout and folding follow
        /// the spring.
        /// </summary>
        private void springToPosition(Vector3 position)
        {
            LeaderboardSpringPosition.Begin(
                this.MovableObject.gameObject,
                position,
                this.springStrength,
                this.UpdatePositions);
        }

        /// <summary>
        /// The index only chooses between clamping to the start, clamping to the end, or keeping
        /// the current offset. With CanShowCount 5 and 20 items, indexes 18 and 19 target item 18,
        /// and indexes 0 and 1 target item 2.
        /// </summary>
        public void SpringToItem(int index)
        {
            if (this.Items.Count == 0)
            {
                return;
            }
            Vector3 position = this.MovableObject.transform.localPosition;
            // With fewer items than fit, the edge correction is reused instead of clamping;
            // exactly CanShowCount items takes the clamping branch.
            if (this.Items.Count < this.CanShowCount)
            {
                position = this.MovableObject.transform.localPosition + Vector3.up * this.getBoundShift();
            }
            else
            {
                if (index > this.Items.Count - this.CanShowCount / 2 - 1)
                {
                    // Negating an item's stored unfolded position gives the offset that centres it
                    // when the container was at zero at the last layout, as it is after clearAll.
                    position = -this.Items[this.Items.Count - this.CanShowCount / 2].ImLocalPosition;
                }
                else
                {
                    if (index < this.CanShowCount / 2)
                    {
                        position = -this.Items[this.CanShowCount / 2].ImLocalPosition;
                    }
                }
            }
            // Same even-count half-interval offset as in getBoundShift, so the target lies on the
            // snap grid.
            position -= Vector3.up * ((this.CanShowCount + 1) % 2) * this.Interval / 2;
            // An inactive object receives no Update calls, so a spring would never run; the
            // position is set directly instead.
            if (!this.gameObject.activeInHierarchy)
            {
                this.MovableObject.transform.localPosition = position;
                return;
            }
            this.springToPosition(position);
        }

        /// <summary>
        /// Applies the drag in world space, then limits overscroll. The snap case of getBoundShift
        /// never exceeds half an interval, so a positive diff means an edge is passed by more than
        /// that, and the excess is pulled back against the drag direction.
        /// </summary>
        public void MoveAbsolute(Vector3 offset)
        {
            this.sp = this.sp ?? this.MovableObject.GetComponent<LeaderboardSpringPosition>();
            this.MovableObject.position += new Vector3(0, offset.y);
            this.UpdatePositions();
            float shift = this.getBoundShift();
            float diff = Mathf.Abs(shift) - this.Interval / 2;
            if (this.sp == null || !this.sp.enabled)
            {
                if (diff > 0)
                {
                    // TransformVector converts the local correction into world units, because the
                    // position here is edited in world space.
                    this.MovableObject.position -= this.MovableObject.TransformVector(new Vector3(0, System.Math.Sign(offset.y) * diff));
                    this.UpdatePositions();
                }
            }
        }

        /// <summary>
        /// Places item x at (SelfIndex - x) intervals above the container, so lower indexes sit
        /// higher and Items must be ordered by index. ImLocalPosition keeps this unfolded position
        /// even when the visible transform is folded.
        /// </summary>
        public void UpdatePositions()
        {
            if (this.SelfIndex == -1)
            {
                return;
            }
            for (int x = 0; x < this.items.Count; x++)
            {
                var newPos = this.MovableObject.transform.localPosition + Vector3.up * (this.SelfIndex - x) * this.Interval;
                Quaternion newRot = Quaternion.identity;
                this.Items[x].ImLocalPosition = newPos;

                float top = newPos.y + this.items[x].Height / 2;
                float bottom = newPos.y - this.items[x].Height / 2;
                if (x == 0)
                {
                    // The borders track the top of the first item and the bottom of the last.
                    this.TopBorder.transform.localPosition = Vector3.up * top;
                }

                if (x == this.items.Count - 1)
                {
                    this.BottomBorder.transform.localPosition = Vector3.up * bottom;
                }

                // An item crossing the band top is tilted about X by the arccos of its visible
                // fraction and centred on its visible part; items wholly outside are hidden. For
                // band top 200, item height 100, top 280 and bottom 180, the fraction is 0.2, the
                // tilt about -78 degrees and y becomes 190.
                if (top > this.viewTopBorder)
                {
                    if (bottom >= this.viewTopBorder)
                    {
                        this.items[x].gameObject.SetActive(false);
                        continue;
                    }

                    newRot = Quaternion.Euler(-Mathf.Rad2Deg * Mathf.Acos((this.viewTopBorder - bottom) / this.items[x].Height), 0, 0);
                    newPos.y = (this.viewTopBorder + bottom) / 2;
                }
                else if (bottom < this.viewBottomBorder)
                {
                    if (top <= this.viewBottomBorder)
                    {
                        this.items[x].gameObject.SetActive(false);
                        continue;
                    }

                    // Mirror of the top case, tilting the other way.
                    newRot = Quaternion.Euler(Mathf.Rad2Deg * Mathf.Acos((top - this.viewBottomBorder) / this.items[x].Height), 0, 0);
                    newPos.y = (top + this.viewBottomBorder) / 2;
                }
                this.items[x].gameObject.SetActive(true);

                this.items[x].transform.localPosition = newPos;
                this.items[x].transform.localRotation = newRot;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the live list, which the controller fills, sorts and clears directly.
        /// </summary>
        public List<SocialUserScoreWidget> Items
        {
            get
            {
                return this.items;
            }
        }

        #endregion

        #region Fields

        private readonly List<SocialUserScoreWidget> items = new List<SocialUserScoreWidget>();

        /// <summary>
        /// Passed to SpringPosition.Begin for every spring started here.
        /// </summary>
        [SerializeField]
        private float springStrength = 35f;

        #endregion
    }
}
