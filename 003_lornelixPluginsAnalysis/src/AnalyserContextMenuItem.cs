using System;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	///<summary>
	/// Provides an contextmenu that contains a reference to a specified <see cref="AnalysisInput"/>
	/// object.
	/// </summary>
	public class AnalyserContextMenuItem : MenuItem
	{
		/// <summary>
		/// The member variable containing the <see cref="AnalysisInput"/> reference.
		/// </summary>
		private AnalysisInput _aiInput;

		/// <summary>
		/// Constructs the <see cref="AnalyserContextMenuItem"/>, containing the specified text to
		/// display and the specified <see cref="AnalysisInput"/> reference.
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="input">The <see cref="AnalysisInput"/> reference.</param>
		public AnalyserContextMenuItem(string text, AnalysisInput input) : base(text)
		{
			_aiInput = input;
		}

		/// <summary>
		/// Constructs the <see cref="AnalyserContextMenuItem"/>, containing the specified text to
		/// display and the specified <see cref="AnalysisInput"/> reference, and hooks up a click
		/// event to interact with given an <see cref="EventHandler"/>.
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="onClick">The event handler to use.</param>
		/// <param name="input">The <see cref="AnalysisInput"/> reference.</param>
		public AnalyserContextMenuItem(string text, EventHandler onClick, AnalysisInput input) : base (text, onClick)
		{
			_aiInput = input;
		}

		/// <summary>
		/// Constructs the <see cref="AnalyserContextMenuItem"/>, containing the specified text to
		/// display and the specified <see cref="AnalysisInput"/> reference, and has the specified menu items
		/// in its child menu.
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="items">The context menu items.</param>
		/// <param name="input">The <see cref="AnalysisInput"/> reference.</param>
		public AnalyserContextMenuItem(string text, MenuItem[] items, AnalysisInput input) : base (text, items)
		{
			_aiInput = input;
		}

		/// <summary>
		/// The <see cref="AnalysisInput"/> object associated with this <see cref="AnalyserContextMenuItem"/>.
		/// </summary>
		public AnalysisInput aiInput
		{
			get 
			{return _aiInput;}
			set 
			{_aiInput = value;}
		}
	}
}
