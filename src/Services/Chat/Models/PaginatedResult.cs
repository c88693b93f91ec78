using System.Collections.Generic;

namespace LanvaNix.Services.Chat
{
	public class PaginatedResult<T>
	{
		public List<T> Items { get; set; }
		public string ContinuationToken { get; set; }
	}
}
