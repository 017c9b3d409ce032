using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Help page of an analyser, laid out like CS_Welcome: a title, then headers each followed by
	/// their paragraphs, one under the other. The analysers' help pages hand over only their own texts.
	/// </summary>
	public class HelpPageBase : System.Windows.Forms.UserControl
	{
		private int _top = 8;

		/// <param name="analyser">the analyser's name, as in "Welcome to the ... Analyser"</param>
		/// <param name="whatText">what the analyser does</param>
		/// <param name="howText">how the analyser works</param>
		/// <param name="graphItems">what an Input draws on the Graph (bars, line, ...)</param>
		protected HelpPageBase(string analyser, string whatText, string howText, string graphItems)
		{
			this.SuspendLayout();
			this.AutoScroll = true;
			this.Name = GetType().Name;
			this.Size = new System.Drawing.Size(848, 600);
			AddLabel("Welcome to the " + analyser + " Analyser", 8, 14.25F, FontStyle.Bold);
			AddLabel("What can I do with this Analyser?", 24, 12F, FontStyle.Bold);
			AddLabel(whatText, 40, 9.75F, FontStyle.Regular);
			AddLabel("How does the " + analyser + " Analyser work?", 24, 12F, FontStyle.Bold);
			AddLabel(howText, 40, 9.75F, FontStyle.Regular);
			AddLabel("Common Definitions", 32, 9.75F, FontStyle.Bold);
			AddLabel("Query: A query is a collection of one or more Inputs, overlayed on the same display.", 40, 9.75F, FontStyle.Regular);
			AddLabel("Input: An input is represented by a plain text description of what you want the Analyser to calculate. All you need to do is click on the blue links in the description in order to change what data the Input will display when calculated.", 40, 9.75F, FontStyle.Regular);
			AddLabel("Graph: The input you have selected is highlighted on the Graph, so you can easily distinguish which " + graphItems + " you are going to modify. The chart buttons switch between the Graph and a table of the values.", 40, 9.75F, FontStyle.Regular);
			AddLabel("Thats great, but how do I get started?", 24, 12F, FontStyle.Bold);
			AddLabel("   To get started, click on the New Query button in the toolbar at the top of the screen. You will be prompted for a name for your new Query. After you have entered the name, a new tab will appear.", 40, 9.75F, FontStyle.Regular);
			AddLabel(@"   At that point, you can add Inputs to the new Query with the New Input button. Areas underlined and in blue can be modified to alter the data that the Input will create. Once you have the Input description correct, click the ""Calculate"" button to display the results on the Graph. Unless you calculate an Input, it will not be displayed on the Graph. Uncalculated Inputs are marked as such.", 40, 9.75F, FontStyle.Regular);
			AddLabel("Enjoy the " + analyser + " Analyser!", 24, 12F, FontStyle.Bold);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds a label under the previous one, as high as its text needs at the page's width;
		/// a bold label (a header) leaves a gap above it, as CS_Welcome does.
		/// </summary>
		private void AddLabel(string text, int left, float size, FontStyle style)
		{
			if (style == FontStyle.Bold && _top > 8)
			{
				_top += 8;
			}
			Label label = new Label();
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label.Font = new Font("Microsoft Sans Serif", size, style, GraphicsUnit.Point, ((System.Byte)(0)));
			label.Text = text;
			label.Location = new Point(left, _top);
			label.Size = new Size(824 - left, label.GetPreferredSize(new Size(824 - left, 0)).Height);
			this.Controls.Add(label);
			_top = label.Bottom;
		}
	}
}
