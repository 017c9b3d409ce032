namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// A class which takes different values of an enum defined at compile time
	/// and associates them with their equivalent non singular, singular and adjective values
	/// for displaying in English.
	/// </summary>
	public class EnumMap
	{
		/// <summary>
		/// Holds an enum value with its English wording for one item, for many, and as a describing
		/// word. Value is stored as object, so any enum type fits.
		/// </summary>
		private object val;
		/// <summary>
		/// Defaults to empty strings, so the parameterless constructor never yields null wording.
		/// </summary>
		private string singular = string.Empty;
		private string plural = string.Empty;
		private string adjective = string.Empty;

		/// <summary>
		/// Default constructor for nant
		/// </summary>
		public EnumMap()
		{
		}

		/// <summary>
		/// Constructor for the EnumMap object
		/// </summary>
		/// <PARAM name="val">
		/// The value of the enumerator defined at compile time.
		/// </PARAM>
		/// <PARAM name="singular">
		/// The value displayed in English when singular (for one) is applicable
		/// </PARAM>
		/// <PARAM name="plural">
		/// The display value in English when more than one of the enums are to be described
		/// </PARAM>
		/// <PARAM name="adjective">
		/// The Display value in English when describing an enums associated value.
		/// </PARAM>
		public EnumMap(object val, string singular, string plural, string adjective)
		{
			this.val = val;
			this.singular = singular;
			this.plural = plural;
			this.adjective = adjective;
		}
		
		/// <summary>
		/// The value displayed in English when singular (for one) is applicable
		/// </summary>
		public string Singular
		{
			get
			{
				return singular;
			}
			set
			{
				singular = value;
			}
		}
		
		/// <summary>
		/// The display value in English when more than one of the enums are to be described
		/// </summary>
		public string Plural
		{
			get
			{
				return plural;
			}
			set
			{
				plural = value;
			}
		}

		/// <summary>
		/// The Display value in English when describing an enums associated value.
		/// </summary>
		public string Adjective
		{
			get
			{
				return adjective;
			}
			set
			{
				adjective = value;
			}
		}

		/// <summary>
		/// The value of the enumerator defined at compile time.
		/// </summary>
		public object Value
		{
			get
			{
				return val;
			}
			set
			{
				val = value;
			}
		}
	}
}
