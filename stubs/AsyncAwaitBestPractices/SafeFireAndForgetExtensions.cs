// Stands in for AsyncAwaitBestPractices' SafeFireAndForget: runs a task without awaiting it and hands any exception to onException.
namespace AsyncAwaitBestPractices
{
	public static class SafeFireAndForgetExtensions
	{
		public static async void SafeFireAndForget(this Task task, Action<Exception> onException = null, bool continueOnCapturedContext = false)
		{
			try
			{
				await task.ConfigureAwait(continueOnCapturedContext);
			}
			catch (Exception ex) when (onException is not null)
			{
				onException(ex);
			}
		}
	}
}
