/*
 * A WinForms control that keeps its thickness equal to SeparatorSize across the axis chosen by
 * Direction: the height when horizontal, the width when vertical. Changing Direction swaps width
 * and height, and that swap goes through OnResize. Both OnResize and a SeparatorSize change call
 * AdjustSeparatorSize to reapply the thickness. Change handlers are looked up in the inherited
 * Events list under static key objects and are raised only when a value really changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALNOTRA.Report.UI.Control.Custom
{
    /// <summary>
    /// 表示垂直或水平对齐控件
    /// </summary>
    /// <remarks><see cref="SeparatorControl"/> 能够设置对齐方向和对齐高度</remarks>
    public class SeparatorControl : System.Windows.Forms.Control
    {
        #region Private Fields


        private SeparatorDirection direction = SeparatorDirection.Horizontal; 
  
        /// <summary>
        /// Backing field for SeparatorSize; always above 0, since it starts at 1 and the setter
        /// rejects anything less.
        /// </summary>
        private int spearatorSize = 1;

        #endregion

        #region Public Events

        /// <summary>
        /// 表示当垂直或水平位置发生变化的事件。
        /// </summary>
        public event EventHandler DirectionChanged
        {
            add { Events.AddHandler(EventDirectionChanged, value); }
            remove { Events.RemoveHandler(EventDirectionChanged, value); }
        }

 
        #endregion

        #region Public Properties
        /// <summary>
        /// 获取或设置控件的对齐方向
        /// </summary>
        /// <remarks>
        /// 默认值是 <see cref="SeparatorDirection.Horizontal"/>.
        /// 改变该值将同时改变 <see cref="System.Windows.Forms.Control.Size"/> 的值.
        /// </remarks>
        /// <exception cref="InvalidEnumArgumentException">赋值给 <see cref="Direction"/>
        /// 属性的值不是 <see cref="SeparatorDirection"/> 中的成员.</exception>
        [DefaultValue(SeparatorDirection.Horizontal)]
        public SeparatorDirection Direction
        {
            get { return direction; }
            set
            {
                // Rejects numbers cast into the enum that name no member, such as
                // (SeparatorDirection)5, before any state changes.
                if (!Enum.IsDefined(typeof(SeparatorDirection), value))
                    throw new InvalidEnumArgumentException("Direction", (int)value, typeof(SeparatorDirection));

                if (direction != value)
                {
                    // Assigned before OnDirectionChanged, so its Size swap reaches OnResize with
                    // the new axis. For example, 200x1 turning vertical becomes 1x200, and the
                    // width is then pinned to SeparatorSize.
                    direction = value;
                    OnDirectionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置控件对齐部分的高度<see cref="System.Windows.Forms.Control.Size"/>
        /// </summary>
        /// <remarks>
        /// 默认值是1。
        /// </remarks>
        /// <exception cref="ArgumentException">将小于或等于0的值赋给 <see cref="SeparatorSize"/>
        /// 属性.</exception>
        [DefaultValue(1)]
        public int SeparatorSize
        {
            get
            {
                return spearatorSize;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException("SeparatorSize should more than 0.", "SeparatorSize");
                }
                if (spearatorSize != value)
                {
                    spearatorSize = value;
                    OnSeparatorSizeChanged(EventArgs.Empty);
                }
            }
        }


        #endregion

        #region Protected Methods
        /// <summary>
        /// 当垂直或水平位置发生变化时引发
        /// </summary>
        protected virtual void OnDirectionChanged(EventArgs e)
        {
            //超过垂直和水平的长度是相反的。



            Size = new Size(Height, Width);
            // Handlers are read from the Events list under the static key; null means none are
            // attached.
            EventHandler h = (EventHandler)Events[EventDirectionChanged];
            if (h != null)
            {
                h(this, e);
            }
        }

        /// <summary>
        /// 引发 <see cref="System.Windows.Forms.Control.Resize"/> 事件。
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Reapplies the thickness before Resize handlers run, so a layout that stretches both
            // sides still gets a thin line; a horizontal separator resized to 200x30 with
            // SeparatorSize 1 is cut back to 200x1.
            AdjustSeparatorSize();
            base.OnResize(e);
        }

        /// <summary> 
        /// 当对齐部分的高度发生变化时引发
        /// </summary>
        protected virtual void OnSeparatorSizeChanged(EventArgs e)
        {
            AdjustSeparatorSize();
            EventHandler h = (EventHandler)Events[EventSeparatorSizeChanged];
            if (h != null)
            {
                h(this, e);
            }
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// 调整控件来配合 <see cref="System.Windows.Forms.Control.Size"/>
        /// </summary>
        private void AdjustSeparatorSize()
        {
            // Only the axis across the line is set; the length along it is left as the caller
            // sized it.
            switch (Direction)
            {
                case SeparatorDirection.Vertical:
                    Width = SeparatorSize;
                    break;

                case SeparatorDirection.Horizontal:
                    Height = SeparatorSize;
                    break;
            }
        }


        #endregion

        /// <summary>
        /// Static keys shared by all instances for storing and finding handlers in the Events list.
        /// </summary>
        private static readonly object EventDirectionChanged = new object();
        private static readonly object EventSeparatorSizeChanged = new object();
    }
}
