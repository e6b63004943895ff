/*
 * Pairs an integer Total with an array of T items, and nothing links one to the other.
 */
using agsXMPP.Collections;

namespace AlvaLix.Entities.Impl.Base {
	public class PagedResult<T> {
		public int Total { set; get; }
		public T[] Data { set; get; }
	}
}
