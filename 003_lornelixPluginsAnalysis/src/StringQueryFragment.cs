/*
 * A query fragment whose text comes from its constructor, with Link overridden to return false.
 */
using System;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis
{
	public class StringQueryFragment : QueryFragment
	{
        public StringQueryFragment() : base()
        {
        }

        public StringQueryFragment(IContainer container) : base(container)
        {
        }

		public StringQueryFragment( String s ) : base()
		{
			this.Text = s;
		}		
		public override bool Link
		{
			get
			{
				return false;
			}
		}
	}
}
