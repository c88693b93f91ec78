using System;
using System.Collections.Generic;

namespace LanvaNix.Services.AppLinks.Models
{
	public class AppLink
	{
		public LinkType Type { get; set; }

		public Uri Uri { get; set; }

		/// <summary>
		/// The values of the route's path variables (PathVars), by name.
		/// </summary>
		public Dictionary<string, string> Parameters { get; set; }
	}
}
