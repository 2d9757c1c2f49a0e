/*
 * Shows an update list in an owner-drawn list box in which every row is 36 pixels high and holds
 * three caption and value pairs: Update ID and Type on the first line, Description on the second.
 * Assigning UpdateFileList switches the box to variable owner drawing and replaces its items with
 * the list's entries. OnDrawItem then reads each row's data from that list by index rather than
 * from Items, so the two must hold the same entries in the same order. The OnGet helpers supply
 * the fixed colours, fonts and offsets for each piece of text.
 */
namespace Updater.Manager.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    using Updater.Manager.Interfaces;

    /// <summary>
    /// Defines the <see cref="UpdateFileListBox" />.
    /// </summary>
    public class UpdateFileListBox : ListBox
    {
        #region Fields

        /// <summary>
        /// Defines the updateFileList.
        /// </summary>
        private IUpdateFileList updateFileList;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the UpdateFileList.
        /// </summary>
        public IUpdateFileList UpdateFileList
        {
            get => this.updateFileList;
            set
            {
                // In variable owner-draw mode the box asks OnMeasureItem for each item's height
                // and hands painting to OnDrawItem; the mode is set before items are added so that
                // they are measured this way.
                this.DrawMode = DrawMode.OwnerDrawVariable;
                this.Items.Clear();
                // Null is accepted and leaves the box empty, and OnDrawItem then draws nothing.
                this.updateFileList = value;
                if (this.updateFileList != null)
                {
                    foreach (var item in this.updateFileList)
                    {
                        this.Items.Add(item);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The OnDrawItem.
        /// </summary>
        /// <param name="e">The e<see cref="DrawItemEventArgs"/>.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (this.UpdateFileList == null)
            {
                return;
            }

            // The box can raise a draw with index -1, for example when it has no items, and Items
            // may differ from the list if it is changed directly, so indexes outside the list are
            // ignored.
            if (e.Index < 0 || e.Index >= this.UpdateFileList.Count)
            {
                return;
            }

            Rectangle itemBounds = e.Bounds;
            // Every offset below is added to a point one pixel above the row's top, so an offset Y
            // of 4 lands at top + 3 and an offset of 20 at top + 19.
            PointF startPoint = new PointF(itemBounds.Left, e.Bounds.Top - 1);
            Graphics g = e.Graphics;
            var file = this.UpdateFileList[e.Index];

            // Fills the row with the background that matches its selection state before text is
            // drawn over it.
            e.DrawBackground();

            // Update ID
            g.DrawString(
              "Update ID",
              this.OnGetUpdateIdFont(FontStyle.Regular),
              new SolidBrush(this.OnGetUpdateIdCaptionColor()),
              this.OnGetUpdateIdCaptionLocation(startPoint));

            // The value sits at X + 70 on the same line as its caption at X + 13; Type uses X +
            // 220 and X + 254 on that line.
            g.DrawString(
              file.UpdateId,
              this.OnGetUpdateIdFont(FontStyle.Bold),
              new SolidBrush(this.OnGetUpdateIdColor()),
              this.OnGetUpdateIdLocation(startPoint));

            // Type
            g.DrawString(
              "Type",
              this.OnGetTypeFont(FontStyle.Regular),
              new SolidBrush(this.OnGetTypeCaptionColor()),
              this.OnGetTypeCaptionLocation(startPoint));

            g.DrawString(
              file.Type,
              this.OnGetTypeFont(FontStyle.Bold),
              new SolidBrush(this.OnGetTypeColor()),
              this.OnGetTypeLocation(startPoint));

            // Description
            g.DrawString(
              "Description",
              this.OnGetDescriptionFont(FontStyle.Regular),
              new SolidBrush(this.OnGetDescriptionCaptionColor()),
              this.OnGetDescriptionCaptionLocation(startPoint));

            // Second line: the caption sits at X + 4 and the italic value at X + 70, both at Y +
            // 20.
            g.DrawString(
              file.Description,
              this.OnGetDescriptionFont(FontStyle.Italic),
              new SolidBrush(this.OnGetDescriptionColor()),
              this.OnGetDescriptionLocation(startPoint));

            // Drawn last so that the focus rectangle lies over the text.
            e.DrawFocusRectangle();
        }

        protected Color OnGetDescriptionCaptionColor()
        {
            return Color.Blue;
        }

        protected PointF OnGetDescriptionCaptionLocation(PointF point)
        {
            return new PointF(point.X + 4, point.Y + 20);
        }

        protected Color OnGetDescriptionColor()
        {
            return SystemColors.ControlText;
        }

        protected Font OnGetDescriptionFont(FontStyle fontStyle)
        {
            // A new Font is created on every call; all three fields use the same family and size
            // and differ only in the style requested, which is regular for captions, bold for the
            // ID and Type values, and italic for the description.
            return new Font("Microsoft Sans Serif", 8.25F, fontStyle);
        }

        protected PointF OnGetDescriptionLocation(PointF point)
        {
            return new PointF(point.X + 70, point.Y + 20);
        }

        protected Color OnGetTypeCaptionColor()
        {
            return Color.Blue;
        }

        protected PointF OnGetTypeCaptionLocation(PointF point)
        {
            return new PointF(point.X + 220, point.Y + 4);
        }

        protected Color OnGetTypeColor()
        {
            return SystemColors.ControlText;
        }

        protected Font OnGetTypeFont(FontStyle fontStyle)
        {
            return new Font("Microsoft Sans Serif", 8.25F, fontStyle);
        }

        protected PointF OnGetTypeLocation(PointF point)
        {
            return new PointF(point.X + 254, point.Y + 4);
        }

        protected Color OnGetUpdateIdCaptionColor()
        {
            return Color.Blue;
        }

        protected PointF OnGetUpdateIdCaptionLocation(PointF point)
        {
            return new PointF(point.X + 13, point.Y + 4);
        }

        protected Color OnGetUpdateIdColor()
        {
            return SystemColors.ControlText;
        }

        protected Font OnGetUpdateIdFont(FontStyle fontStyle)
        {
            return new Font("Microsoft Sans Serif", 8.25F, fontStyle);
        }

        protected PointF OnGetUpdateIdLocation(PointF point)
        {
            return new PointF(point.X + 70, point.Y + 4);
        }

        /// <summary>
        /// The OnMeasureItem.
        /// </summary>
        /// <param name="e">The e<see cref="MeasureItemEventArgs"/>.</param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Every item gets the same height, which leaves room for text lines starting 3 and 19
            // pixels below the row top.
            e.ItemHeight = 36;
        }

        #endregion
    }
}
