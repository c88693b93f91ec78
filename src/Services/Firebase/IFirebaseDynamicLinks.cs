/*
 * Turns a URI string into a Firebase deep-link Uri asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace LanvaNix.Services.Firebase
{
	public interface IFirebaseDynamicLinks
	{
		Task<Uri> CreateDeepLink(string uri);
	}
}
