// Stand-in for the maker's library LorneLix (LorneLix.Disposables): an IDisposable that runs an action once.
using System;
using System.Threading;

namespace LorneLix.Disposables
{
	public static class Disposable
	{
		public static IDisposable Create(Action onDispose)
		{
			return new ActionDisposable(onDispose);
		}

		private sealed class ActionDisposable : IDisposable
		{
			private Action _onDispose;

			public ActionDisposable(Action onDispose) { _onDispose = onDispose; }

			public void Dispose()
			{
				Interlocked.Exchange(ref _onDispose, null)?.Invoke();
			}
		}
	}
}
