/*
 * Wraps a caught exception and exposes it through Inner; base InnerException stays unset.
 */
using System;

namespace AlvaLix.Daos.Local.Help
{
	public class LocalDBException : Exception
	{
		private Exception inner;
		public Exception Inner {
			get { return this.inner; }
		}

		public LocalDBException(Exception ex)
		{
			this.inner = ex;
		}
	}
}
