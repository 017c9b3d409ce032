/*
 * Shows a checkbox list of price thresholds, one row each with name, value and a colour swatch,
 * and keeps a caller-supplied dictionary from threshold ID to shown or hidden in step with the
 * checkboxes. SetPriceThresholdsAndThresholdDisplayStatuses stores that dictionary by reference
 * and rebuilds the rows through InitialiseWithThresholdDisplayStatuses. That method adds missing
 * IDs as unchecked, drops IDs that have no threshold and sorts rows by value. Ticking a row writes
 * the new state into the same dictionary and raises Changed once the control has loaded, while
 * PriceThresholdDisplayStatuses hands out a copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
    public class PriceThresholdDisplayStatusEditor : UserControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListView lstvDisplayedPriceThresholds;
        private System.Windows.Forms.ColumnHeader clmhName;
        private System.Windows.Forms.ColumnHeader clmhValue;
        private System.Windows.Forms.ColumnHeader clmhColour;
        /// <summary>
        /// Stays false until the Load event, so OnChanged raises nothing before the control is
        /// loaded; the dictionary is still updated before then.
        /// </summary>
        private bool _ChangedEventEnabled = false;

        /// <summary>
        /// The caller's own dictionary, not a copy, so check changes show up in the caller's object
        /// as well.
        /// </summary>
        private Dictionary<string, bool> _PriceThresholdDisplayStatuses = null;
        public PriceThresholdDisplayStatusEditor()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public Dictionary<string, bool> PriceThresholdDisplayStatuses
        {
            // Returns a new dictionary so callers cannot alter the stored one; it enumerates the
            // stored dictionary, so a non-null one must have been passed in first.
            get 
            {
                //we dont want changes to be propergated
                Dictionary<string, bool> output = new Dictionary<string, bool>();
                foreach (KeyValuePair<string, bool> kvp in _PriceThresholdDisplayStatuses)
                {
                    output.Add(kvp.Key, kvp.Value);
                }
                return output;
            }
        }

        /// <summary>
        /// Changes thresholdDisplayStatuses in place so it ends with one entry per threshold ID and
        /// a row for each. With duplicate threshold IDs, only one entry and one row are made, built
        /// from the first match.
        /// </summary>
        protected void InitialiseWithThresholdDisplayStatuses(Dictionary<string, bool> thresholdDisplayStatuses, List<PriceThreshold> thresholds)
        {
            lstvDisplayedPriceThresholds.BeginUpdate();
            lstvDisplayedPriceThresholds.Items.Clear();

            // No thresholds means nothing can be shown, so every stored status is discarded;
            // EndUpdate must still run to balance BeginUpdate.
            if ((thresholds == null) || (thresholds.Count == 0))
            {
                thresholdDisplayStatuses.Clear();
                lstvDisplayedPriceThresholds.EndUpdate();
                return;
            }

            foreach (PriceThreshold pt in thresholds)
            {
                // New thresholds start hidden (unchecked); existing entries keep their state.
                if (!thresholdDisplayStatuses.ContainsKey(pt.ID))
                {
                    thresholdDisplayStatuses.Add(pt.ID, false);
                }
            }


            // Keys are collected and removed after the loop because a Dictionary cannot be changed
            // while it is being enumerated.
            List<string> toRemove = new List<string>();
            foreach (KeyValuePair<string, bool> kvp in thresholdDisplayStatuses)
            {
                try
                {

                    ListViewItem lvi = CreateListViewItemFromThresholdDisplayStatus(kvp, thresholds);
                    lstvDisplayedPriceThresholds.Items.Add(lvi);


                    //redo column headers
                    foreach (ColumnHeader ch in lstvDisplayedPriceThresholds.Columns)
                    {
                        // A width of -1 makes a ListView column fit its widest item, and this runs
                        // after each added row. The colour column has no text, so it gets a fixed
                        // 100 pixels instead.
                        if (ch == clmhColour)
                        {
                            ch.Width = 100;
                        }
                        else
                        {
                            ch.Width = -1;
                        }
                    }
                }
                catch (ArgumentException ex)
                {
                    // An ID with no matching threshold gets no row and is dropped from the
                    // dictionary below.
                    toRemove.Add(kvp.Key);
                }
            }

            //remove any required threshholds
            foreach (string s in toRemove)
            {
                thresholdDisplayStatuses.Remove(s);
            }
            // Rows are ordered by threshold value, ascending, through the sorter below rather than
            // by name.
            ListViewItemSorter lvis = new ListViewItemSorter();
            lstvDisplayedPriceThresholds.ListViewItemSorter = lvis;
            lstvDisplayedPriceThresholds.Sorting = SortOrder.Ascending;
            lstvDisplayedPriceThresholds.Sort();
            lstvDisplayedPriceThresholds.EndUpdate();
            lstvDisplayedPriceThresholds.Invalidate();
        }

        private class ListViewItemSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                //compare values
                if (!(x is ListViewItem))
                {
                    return 0;
                }
                if (!(y is ListViewItem))
                {
                    return 0;
                }
                ListViewItem a = (ListViewItem)x;
                ListViewItem b = (ListViewItem)y;

                // Items without exactly three sub-items (name, value, colour) are treated as equal
                // rather than compared.
                if (a.SubItems.Count != b.SubItems.Count)
                {
                    return 0;
                }
                if (a.SubItems.Count != 3)
                {
                    return 0;
                }

                // The Tag is unboxed as decimal, so it must hold a boxed decimal; comparing
                // numbers puts 9.50 before 10.00, where text order would put "10.00" first.
                return decimal.Compare((decimal)a.SubItems[1].Tag, (decimal)b.SubItems[1].Tag);
                
            }
        }

        /// <summary>
        /// Name and Tag hold the ID that the ItemChecked handler reads back, the check box shows
        /// the stored state, and two sub-items hold the value and the colour. Throws
        /// ArgumentException when no threshold matches, which the caller treats as a stale ID.
        /// </summary>
        protected ListViewItem CreateListViewItemFromThresholdDisplayStatus(
            KeyValuePair<string, bool> thresholdDisplayStatus, 
            List<PriceThreshold> thresholds)
        {
            PriceThreshold pt = thresholds.Find(a=>a.ID == thresholdDisplayStatus.Key);
            if(pt!= null)
            {
                ListViewItem lvi = new ListViewItem(pt.Name);
                lvi.Name = thresholdDisplayStatus.Key;
                lvi.Checked = thresholdDisplayStatus.Value;
                lvi.Tag = thresholdDisplayStatus.Key;
                // Needed so the colour sub-item's own BackColor is drawn instead of the row's
                // style.
                lvi.UseItemStyleForSubItems = false;

                ListViewItem.ListViewSubItem valueSubItem = new ListViewItem.ListViewSubItem();
                // Shown with two decimals, e.g. 12.5 as 12.50, while the Tag keeps the raw number
                // for sorting.
                valueSubItem.Text = pt.Value.ToString("0.00");
                valueSubItem.Tag = pt.Value;//used for properly sorting the VALUEs

                lvi.SubItems.Add(valueSubItem);

                ListViewItem.ListViewSubItem colourSubItem = new ListViewItem.ListViewSubItem();
                colourSubItem.BackColor = pt.Colour;

                lvi.SubItems.Add(colourSubItem);

                return lvi;
            }
            else
            {
                throw new ArgumentException("The PriceThreshold stored in the threshholdDisplayStatus was not found.");
            }
        }

        /// <summary>
        /// ItemChecked is detached while rows are rebuilt so that adding pre-checked rows neither
        /// writes back into the dictionary nor raises Changed. Removing it first also means
        /// repeated calls leave the handler attached only once.
        /// </summary>
        public void SetPriceThresholdsAndThresholdDisplayStatuses(
            List<PriceThreshold> thresholds,
            Dictionary<string, bool> thresholdDisplayStatuses)
        {
            //remove the eventhandler
            lstvDisplayedPriceThresholds.ItemChecked -= new ItemCheckedEventHandler(lstvDisplayedPriceThresholds_ItemChecked);
            // A null dictionary only clears the rows; the previously stored dictionary is kept and
            // still backs the PriceThresholdDisplayStatuses getter.
            if (thresholdDisplayStatuses == null)
            {
                this.lstvDisplayedPriceThresholds.Items.Clear();
            }
            else
            {
                _PriceThresholdDisplayStatuses = thresholdDisplayStatuses;
                InitialiseWithThresholdDisplayStatuses(_PriceThresholdDisplayStatuses, thresholds);
            }
            //and reset event handler
            lstvDisplayedPriceThresholds.ItemChecked += new ItemCheckedEventHandler(lstvDisplayedPriceThresholds_ItemChecked);
        }

        private void lstvDisplayedPriceThresholds_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Only rows built by CreateListViewItemFromThresholdDisplayStatus carry a string ID in
            // Tag; the designer's sample rows have none and are ignored.
            if((e.Item != null) && 
                (e.Item.Tag != null) && 
                (e.Item.Tag is string))
            {
                string thresholdID = (string)e.Item.Tag;
                if (_PriceThresholdDisplayStatuses.ContainsKey(thresholdID))
                {
                    bool checkState = _PriceThresholdDisplayStatuses[thresholdID];
                    // The dictionary is written and Changed raised only when the state actually
                    // differs from the stored one.
                    if (checkState != e.Item.Checked)
                    {
                        _PriceThresholdDisplayStatuses[thresholdID] = e.Item.Checked;
                        OnChanged();                        
                    }
                }
            }            
        }

        private void PriceThresholdDisplayStatusEditor_Load(object sender, EventArgs e)
        {
            _ChangedEventEnabled = true;
        }

        public event EventHandler Changed;

        private void OnChanged()
        {
            if (_ChangedEventEnabled && (Changed != null))
            {
                Changed(this, new EventArgs());
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Test Threshold 01"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "100"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "", System.Drawing.SystemColors.WindowText, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))), new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))))}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Test Threshold 02"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "10"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "", System.Drawing.SystemColors.WindowText, System.Drawing.Color.Blue, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))))}, -1);
            this.lstvDisplayedPriceThresholds = new System.Windows.Forms.ListView();
            this.clmhName = new System.Windows.Forms.ColumnHeader();
            this.clmhValue = new System.Windows.Forms.ColumnHeader();
            this.clmhColour = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstvDisplayedPriceThresholds
            // 
            this.lstvDisplayedPriceThresholds.CheckBoxes = true;
            this.lstvDisplayedPriceThresholds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.clmhName,
            this.clmhValue,
            this.clmhColour});
            this.lstvDisplayedPriceThresholds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstvDisplayedPriceThresholds.FullRowSelect = true;
            this.lstvDisplayedPriceThresholds.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstvDisplayedPriceThresholds.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem1.UseItemStyleForSubItems = false;
            listViewItem2.StateImageIndex = 0;
            listViewItem2.UseItemStyleForSubItems = false;
            this.lstvDisplayedPriceThresholds.Items.AddRange(new System.Windows.Forms.ListViewItem[] {listViewItem1,
            listViewItem2});
            this.lstvDisplayedPriceThresholds.Location = new System.Drawing.Point(2, 2);
            this.lstvDisplayedPriceThresholds.Name = "lstvDisplayedPriceThresholds";
            this.lstvDisplayedPriceThresholds.Size = new System.Drawing.Size(263, 170);
            this.lstvDisplayedPriceThresholds.TabIndex = 0;
            this.lstvDisplayedPriceThresholds.UseCompatibleStateImageBehavior = false;
            this.lstvDisplayedPriceThresholds.View = System.Windows.Forms.View.Details;
            // 
            // clmhName
            // 
            this.clmhName.Text = "Name";
            this.clmhName.Width = 120;
            // 
            // clmhValue
            // 
            this.clmhValue.Text = "Value";
            // 
            // clmhColour
            // 
            this.clmhColour.Text = "Colour";
            // 
            // PriceThresholdDisplayStatusEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstvDisplayedPriceThresholds);
            this.Name = "PriceThresholdDisplayStatusEditor";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(267, 174);
            this.Load += new System.EventHandler(this.PriceThresholdDisplayStatusEditor_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
