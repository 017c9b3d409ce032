/*
 * Tests ClientPluginBase through a minimal subclass whose sort properties are settable fields and
 * whose cleanup overrides count their calls: plugins order by sort key, name, description and type
 * name, and disposal runs each cleanup once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using lornelix.Plugins;
using Xunit;

namespace lornelix.Tests
{
	public class PluginBaseTests
	{
		class Plugin : ClientPluginBase
		{
			public string sortKey = "", name = "", description = "";
			public int managedCleanups, unmanagedCleanups;
			public override string SortKey { get { return sortKey; } }
			public override string Name { get { return name; } }
			public override string Description { get { return description; } }
			public override UserControl Interface { get { return null; } }
			public override Menu Menu { get { return null; } }
			public override void Lock() { }
			public override void Unlock() { }
			protected override void DisposeManagedResources() { managedCleanups++; }
			protected override void DisposeUnmanagedResources() { unmanagedCleanups++; }
			/// <summary>
			/// Exposes the protected CheckDisposed so the test can see whether later use throws.
			/// </summary>
			public void Check() { CheckDisposed(); }
		}

		/// <summary>
		/// Its keys equal byDescription's, so only the type name separates them, and "Plugin" sorts
		/// before "TypeNamedLaterPlugin".
		/// </summary>
		class TypeNamedLaterPlugin : Plugin { }

		[Fact]
		public void PluginsSortBySortKeyThenNameThenDescriptionThenTypeName()
		{
			var byType = new TypeNamedLaterPlugin { sortKey = "B", name = "x", description = "d" };
			var byDescription = new Plugin { sortKey = "B", name = "x", description = "d" };
			var byName = new Plugin { sortKey = "B", name = "a", description = "z" };
			var bySortKey = new Plugin { sortKey = "A", name = "z", description = "z" };
			var earlierDescription = new Plugin { sortKey = "B", name = "x", description = "c" };
			var plugins = new List<IClientPlugin> { byType, byDescription, earlierDescription, byName, bySortKey };

			plugins.Sort();

			// bySortKey wins on "A". Among the "B" plugins, name "a" beats "x", description "c"
			// beats "d", and the type name settles the last tie.
			Assert.Equal(new IClientPlugin[] { bySortKey, byName, earlierDescription, byDescription, byType }, plugins);
			Assert.Throws<ArgumentException>(() => bySortKey.CompareTo("not a plugin"));
		}

		[Fact]
		public void DisposeRunsTheCleanupOverridesOnceAndLaterUseThrows()
		{
			var plugin = new Plugin();
			plugin.Check();

			plugin.Dispose();
			// A second Dispose must not run the cleanups again.
			plugin.Dispose();

			Assert.Equal(1, plugin.managedCleanups);
			Assert.Equal(1, plugin.unmanagedCleanups);
			Assert.True(plugin.IsDisposed);
			Assert.Throws<ObjectDisposedException>(() => plugin.Check());
		}
	}
}
