// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the chart editor
// component. ShowModal opens a plain property dialog: a list of the chart's parts (chart,
// titles, legend, axes, series) and a PropertyGrid for the chosen one.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public class Editor : Component
	{
		public Editor(IContainer container)
		{
			if (container != null) container.Add(this);
		}

		public TChart Chart { get; set; }
		public Point Location { get; set; }
		public string Name { get; set; }
		public int TabIndex { get; set; }
		public bool HighLightTabs { get; set; }
		public object Options { get; set; }

		/// <summary>Shows the editor for Chart over the owner; returns how it was closed.</summary>
		public DialogResult ShowModal(Control owner)
		{
			TChart chart = Chart;
			using (Form form = new Form())
			{
				form.Text = "Chart Editor";
				form.Size = new Size(520, 480);
				form.StartPosition = FormStartPosition.CenterParent;
				PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
				ListBox parts = new ListBox { Dock = DockStyle.Left, Width = 150 };
				parts.Items.Add(new Part("Chart", chart));
				parts.Items.Add(new Part("Header", chart.Header));
				parts.Items.Add(new Part("Footer", chart.Footer));
				parts.Items.Add(new Part("Legend", chart.Legend));
				parts.Items.Add(new Part("Left axis", chart.Axes.Left));
				parts.Items.Add(new Part("Right axis", chart.Axes.Right));
				parts.Items.Add(new Part("Bottom axis", chart.Axes.Bottom));
				parts.Items.Add(new Part("Top axis", chart.Axes.Top));
				foreach (Series s in chart.Series) parts.Items.Add(new Part("Series: " + s.Title, s));
				parts.SelectedIndexChanged += delegate { grid.SelectedObject = ((Part)parts.SelectedItem).Value; };
				grid.PropertyValueChanged += delegate { chart.Invalidate(); };
				Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
				form.Controls.Add(grid);
				form.Controls.Add(parts);
				form.Controls.Add(close);
				form.AcceptButton = close;
				parts.SelectedIndex = 0;
				return form.ShowDialog(owner);
			}
		}

		private class Part
		{
			public Part(string name, object value) { Name = name; Value = value; }
			public string Name { get; }
			public object Value { get; }
			public override string ToString() { return Name; }
		}
	}
}
