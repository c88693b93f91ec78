namespace LanvaNix.Services.Models
{
	public class BaseResponse
	{
		public ResponseMetadata Metadata { get; set; }
	}

	public class BaseResponse<T> : BaseResponse
	{
		public T Result { get; set; }
	}

	public class ResponseMetadata
	{
		public Pagination Pagination { get; set; }
	}

	public class Pagination
	{
		public int TotalPages { get; set; }
		public bool LastPage { get; set; }
	}
}
